/*
 * Static front end that owns a single ILabLoader, always a CSLabLoader, and the root ObjectNode
 * that loaded scripts receive. Most entry points create the loader lazily. LoadScript builds a
 * fresh root node before asking the loader to load.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using LaborantLib.Errors;

namespace LaborantLib.Lab
{
	public static class LabManager
	{
		static ILabLoader currentLoader;
		
        public static ObjectNode on;

		
        public static void Initialization()
        {
			currentLoader = new CSLabLoader();
		}

        public static void LoadScript(string fullPath)
        {
            if (currentLoader == null)
                Initialization();
            on = new ObjectNode();
            on.Name = "главный объект";
            currentLoader.InitLab();
            currentLoader.LoadScript(fullPath);
        }

		public static void ReleaseLab()
		{
			if (currentLoader == null)
				Initialization();
			currentLoader.ReleaseLab();
            if (on != null)
                on.Release();
		}

		public static bool CheckTable()
		{
			if (currentLoader == null)
				Initialization();
			return currentLoader.CheckTable();
		}

		public static void Step()
		{
			// Assumes the loader already exists, so one of the other entry points must run first.
			currentLoader.Step();
		}

		public static Exception CheckCode(string fullPath)
		{
            ErrorService.ResetBar();
			if (currentLoader == null)
				Initialization();
			return currentLoader.CheckCode(fullPath);
		}
	}
}
