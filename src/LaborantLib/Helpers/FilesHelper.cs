using System.Reflection;
using System.IO;

namespace LaborantLib.Helpers
{
    public static class FilesHelper
    {
        public static void SetCurDirToAppFold()
        {
            string Path = Assembly.GetExecutingAssembly().Location;
            FileInfo fiApp = new FileInfo(Path);
            Directory.SetCurrentDirectory(fiApp.Directory.FullName);
        }
    }
}
