/*
 * Keeps string settings in a static dictionary that is read from and written to an XML file at
 * ConstClass.ConfigPath. The file has one root element, and each child element's name is a key
 * with its text as the value. GetVal returns an empty string for unknown keys, and SetVal adds or
 * overwrites an entry.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using LaborantLib.Helpers;

namespace LaborantLib.xz
{
    public static class Config
    {
        static Dictionary<string, string> dict = new Dictionary<string, string>();

        public static string GetVal(string key)
        {
            if (dict.ContainsKey(key))
            {
                return dict[key];
            }
            return string.Empty;
            
        }
        public static void SetVal(string key, string val)
        {
            dict[key] = val;
            
        }

        public static bool LoadFromFile()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver set, loading does not fetch external resources such as DTDs or
            // entities.
            doc.XmlResolver = null;
            if (File.Exists(ConstClass.ConfigPath))
            {
                doc.Load(ConstClass.ConfigPath);

                // Reads the children of the document's first node. Keys found in the file
                // overwrite existing entries, and keys missing from the file keep their current
                // values.
                XmlNode node = doc.FirstChild;
                foreach (XmlNode child in node.ChildNodes)
                {
                    dict[child.Name] = child.InnerText;
                }

                return true;
            }
            return false;
        }

        public static void SaveToFile() 
        {
            XmlDocument doc = new XmlDocument();

            // Each key becomes an element name under a "config" root, so keys need to be valid XML
            // names for the document to build and save.
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "config", null);
            doc.AppendChild(root);

            foreach (KeyValuePair<string,string> pair in dict)
            {
                XmlNode entry = doc.CreateNode(XmlNodeType.Element, pair.Key, null);
                XmlNode n = doc.CreateNode(XmlNodeType.Text, pair.Key, null);
                n.Value = pair.Value;
                entry.AppendChild(n);
                root.AppendChild(entry);
            }

            // The directory change lets a relative ConfigPath resolve in the application folder.
            // LoadFromFile makes no such call, so it resolves against whatever directory is
            // current.
            FilesHelper.SetCurDirToAppFold();
            doc.Save(ConstClass.ConfigPath);
        }
    }
}
