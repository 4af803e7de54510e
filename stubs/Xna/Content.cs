// Stand-in for the content loader of XNA Framework 3.1 (namespace Microsoft.Xna.Framework.Content), which
// is not served for this platform. Load<T> reads RootDirectory/assetName.xnb ("\" in an asset name is a
// path separator, as XNA writes names). An .xnb file here is the stand-in's own plain text: a Model file
// holds one vertex "x y z" a line; the content of a Texture2D file is not read (a blank placeholder serves).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        Dictionary<string, object> loadedAssets = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider)
        {
            RootDirectory = string.Empty;
        }

        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            object asset;
            if (loadedAssets.TryGetValue(assetName, out asset))
                return (T)asset;

            string path = Path.Combine(RootDirectory, assetName.Replace('\\', Path.DirectorySeparatorChar)) + ".xnb";
            if (!File.Exists(path))
                throw new FileNotFoundException("Asset file not found: " + path, path);
            if (typeof(T) == typeof(Model))
                asset = new Model(ReadPoints(path));
            else
                asset = new Texture2D();
            loadedAssets[assetName] = asset;
            return (T)asset;
        }

        public void Unload()
        {
            loadedAssets.Clear();
        }

        static List<Vector3> ReadPoints(string path)
        {
            List<Vector3> points = new List<Vector3>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    continue;
                if (parts.Length != 3)
                    throw new InvalidDataException("Not a vertex \"x y z\" in " + path + ": " + line);
                points.Add(new Vector3(ParseFloat(parts[0]), ParseFloat(parts[1]), ParseFloat(parts[2])));
            }
            if (points.Count == 0)
                throw new InvalidDataException("No vertices in " + path);
            return points;
        }

        static float ParseFloat(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
