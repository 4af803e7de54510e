using System;
using System.IO;
using System.Windows.Forms;
using Laborant;
using LaborantLib;
using LaborantLib.Errors;
using LaborantLib.Helpers;
using LaborantLib.xz;
using Xunit;

// The library's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LaborantLib.Tests
{
    /// <summary>Joins the library as a host does: status label, 3D panel, a relative models folder from Config.</summary>
    static class TestHost
    {
        public const string Folder = "TestModels";
        public static readonly ToolStripStatusLabel Label = new ToolStripStatusLabel();
        public static readonly Panel Panel = new Panel { Width = 400, Height = 300 };

        static TestHost()
        {
            FilesHelper.SetCurDirToAppFold();
            // Leftovers from an earlier run are removed so the folder holds only these fixtures.
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "box.xnb"), "-1 -1 -1\n1 1 1\n");
            // The Vertices count *12 matches the twelve numbers after a:, which is four points of
            // three coordinates.
            File.WriteAllText(Path.Combine(Folder, "pyramid.fbx"), "; FBX 7.3.0 project file\nObjects:  {\n\tGeometry: 1, \"Geometry::pyramid\", \"Mesh\" {\n\t\tVertices: *12 {\n\t\t\ta: 0,2,0,2,-2,0,-2,-2,0,0,-2,2\n\t\t}\n\t}\n}\n");

            // The error provider and models folder are set before graph3d and ModelLoader are
            // initialized.
            ClientErrorProvider provider = new ClientErrorProvider();
            provider.SetOut(Label);
            ErrorService.Provider = provider;
            Config.SetVal("ModelsFolder", Folder);
            graph3d.Init(Panel);
            ModelLoader.Init();
        }

        /// <summary>
        /// Empty on purpose: calling it runs the static constructor, so setup happens once.
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>Writes a lab script with the given class body and returns its path.</summary>
        public static string WriteLab(string body)
        {
            // A GUID name keeps scripts from separate calls from overwriting each other.
            string path = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".cs");
            File.WriteAllText(path, "using LaborantLib;\nusing LaborantLib.Helpers;\npublic class Lab\n{\n" + body + "\n}\n");
            return path;
        }
    }
}
