/*
 * Makes the process's current directory the folder that holds the executing assembly, so later
 * relative file paths resolve against the application folder.
 */
using System.Reflection;
using System.IO;

namespace LaborantLib.Helpers
{
    public static class FilesHelper
    {
        public static void SetCurDirToAppFold()
        {
            string appPath = Assembly.GetExecutingAssembly().Location;
            FileInfo fiApp = new FileInfo(appPath);
            Directory.SetCurrentDirectory(fiApp.Directory.FullName);
        }
    }
}
