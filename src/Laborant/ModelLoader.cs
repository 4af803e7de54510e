/*
 * Loads a Model by name from the content root, preferring an existing .xnb file and otherwise
 * converting a same-named .fbx with the content builder before loading. Init must run first, since
 * the conversion uses the static builder it creates. After a build, files and folders in the proj
 * subfolder of the root are moved up into the root, and anything already there is kept.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using static LaborantLib.graph3d;
using LaborantLib.xz;

namespace Laborant
{
	public static class ModelLoader
	{
		const string XnbFileExt = ".xnb";
		const string FbxFileExt = ".fbx";
		static ContentBuilder contentBuilder;

		public static void Init()
		{
			contentBuilder = new ContentBuilder(Config.GetVal(ConstClass.ModelsFolder));
		}
		public static void Init(string dir)
		{
			contentBuilder = new ContentBuilder(dir);
		}

		public static Model Load(string modelname)
		{
			string filename = Path.Combine(contextmanager.RootDirectory, modelname);
			//в первую очередь нам нужен xnb файл
			if (File.Exists(filename + XnbFileExt))
				return contextmanager.Load<Model>(modelname);
			else if (File.Exists(filename + FbxFileExt))
			{
				// ConvertFbxToXnb derives its proj folder from this directory, so it must be set
				// before that call.
				contentBuilder.OutputDirectory = contextmanager.RootDirectory;
				ConvertFbxToXnb(filename + FbxFileExt);
				return contextmanager.Load<Model>(modelname);
			}
			else
				throw new Exception("Нет объекта с именем: " + modelname + " по пути: " + filename + FbxFileExt);
		}

		static string ConvertFbxToXnb(string path)
		{
			contentBuilder.Clear();
			string intDir = Path.Combine(contentBuilder.OutputDirectory, "proj");
			if (!Directory.Exists(intDir))
				Directory.CreateDirectory(intDir);

			FileInfo fileInfo = new FileInfo(path);
			// Convert the model.
			string modelName = Path.GetFileNameWithoutExtension(fileInfo.Name);

			contentBuilder.Add(path, modelName, "FbxImporter", "ModelProcessor");

			string file = contentBuilder.Build();
			// Existing files in the output directory are left as they are, and the matching copies
			// stay in proj.
			MoveFilesAndFolders(intDir, contentBuilder.OutputDirectory);
			return file;
		}

		static void MoveFilesAndFolders(string from, string to)
		{
			DirectoryInfo info = new DirectoryInfo(from);
			foreach (FileInfo file in info.GetFiles())
			{
				string file_to = Path.Combine(to, file.Name);
				if (!File.Exists(file_to)) // move once !
					file.MoveTo(file_to);
			}
			foreach (DirectoryInfo folder in info.GetDirectories())
			{
				string dir_to = Path.Combine(to, folder.Name);
				// When the target folder already exists, recursion merges its contents, again
				// skipping files that are already present.
				if (!Directory.Exists(dir_to))
					folder.MoveTo(dir_to);
				else  // try  keep everything else from subfolders as is:
					MoveFilesAndFolders(folder.FullName, dir_to);
			}
		}
	}
}
