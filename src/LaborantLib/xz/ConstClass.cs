/*
 * Shared string constants for a configuration file name and a models folder name.
 */
namespace LaborantLib.xz
{
    public static class ConstClass
    {
        public const string ConfigPath = "config.txt";
        public const string ModelsFolder = "ModelsFolder";
    }
}
