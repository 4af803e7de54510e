/*
 * Operations a lab back end provides to LabManager: load, run and check a lab script.
 */
using System;

namespace LaborantLib.Lab
{
	public interface ILabLoader
	{
		void ReleaseLab();
		void InitLab();
		void LoadScript(string fullPath);
		void Step();
		bool CheckTable();
		Exception CheckCode(string fullPath);
	}
}
