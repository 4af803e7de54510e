/*
 * Loads a lab from a C# source file. The text is read as Windows-1251 and compiled in memory by
 * CS-Script. Static Create, Step and Check methods are then looked up on the first type of the
 * resulting assembly. Create runs once with LabManager.on as its argument, and Step and Check are
 * later invoked through the cached MethodInfo fields. Failures in loading and stepping go to
 * ErrorService.PrintError, while CheckTable lets exceptions escape.
 */
using System;
using System.Text;
using LaborantLib.Lab;
using System.IO;
using System.CodeDom.Compiler;
using System.CodeDom;
using CSScriptLibrary;
using Microsoft.Build.Framework;
using System.Reflection;
using LaborantLib.Errors;

namespace LaborantLib.Lab
{
	public class CSLabLoader : ILabLoader
	{
		private Assembly asm;
		private MethodInfo StepMethod;
		private MethodInfo CheckMethod;
		private string m_Path;

		public void ReleaseLab()
		{
			if (graph3d.contextmanager != null)
				graph3d.contextmanager.Unload();
		}

		public void InitLab()
		{
			try
			{
				ErrorService.ResetBar();
			}
			catch (Exception e)
			{
				ErrorService.PrintError(e);
			}
		}

		public void LoadScript(string fullPath)
		{
			try
			{
				ErrorService.ResetBar();
				Type labType;
				MethodInfo createMethod;
				using (StreamReader reader = new StreamReader(fullPath, Encoding.GetEncoding(1251)))
				{
					asm = CSScript.LoadCode(reader.ReadToEnd(), new String[0]);
				}
				// Only the first type returned is used, and a compiled script with no types throws
				// here; that exception is reported by the catch below.
				labType = asm.GetTypes()[0];
				createMethod = labType.GetMethod("Create");
				StepMethod = labType.GetMethod("Step");
				CheckMethod = labType.GetMethod("Check");
				createMethod.Invoke(null, new object[] { LabManager.on });
				m_Path = fullPath;
			}
			catch (Exception e)
			{
				ErrorService.PrintError(e);
			}
		}

		public void Step()
		{
			try
			{
				if (StepMethod != null)
					StepMethod.Invoke(null, new object[0]);
			}
			catch (Exception e)
			{
				ErrorService.PrintError(e);
			}
		}

		public bool CheckTable()
		{
			if (CheckMethod != null)
				return (bool)CheckMethod.Invoke(null, new object[0]);
			return false;
		}

		public Exception CheckCode(string fullPath)
		{
			try
			{
				using (StreamReader reader = new StreamReader(fullPath, Encoding.GetEncoding(1251)))
				{
					// This overwrites asm but leaves StepMethod and CheckMethod pointing at the
					// script loaded earlier.
					asm = CSScript.LoadCode(reader.ReadToEnd(), new String[0]);
				}
			}
			catch (Exception e)
			{
				ErrorService.PrintError(e);
				return e;
			}
			return null;
		}
	}
}
