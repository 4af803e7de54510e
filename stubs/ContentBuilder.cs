// Stand-in for the ContentBuilder that drives XNA Game Studio's content pipeline (FbxImporter,
// ModelProcessor), which can't be had here. Build() turns each added ASCII FBX into <name>.xnb in the
// XNA stand-in's model form (one vertex "x y z" a line), read from the numbers of the FBX's "Vertices:"
// array, and writes it into OutputDirectory/proj/. It returns an error text, or null when all were built.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Laborant
{
    public class ContentBuilder
    {
        const string Number = @"[-+]?(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?";
        static readonly Regex VerticesArray = new Regex(@"Vertices:\s*(?:\*\d+\s*\{\s*a:)?\s*(" + Number + @"(?:\s*,\s*" + Number + ")*)");

        List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        public ContentBuilder(string dir)
        {
            OutputDirectory = dir;
        }

        public string OutputDirectory { get; set; }

        public void Clear()
        {
            items.Clear();
        }

        public void Add(string filename, string name, string importer, string processor)
        {
            items.Add(new KeyValuePair<string, string>(filename, name));
        }

        public string Build()
        {
            string projDir = Path.Combine(OutputDirectory, "proj");
            Directory.CreateDirectory(projDir);
            StringBuilder errors = new StringBuilder();
            foreach (KeyValuePair<string, string> item in items)
            {
                Match match = File.Exists(item.Key) ? VerticesArray.Match(File.ReadAllText(item.Key)) : Match.Empty;
                string[] numbers = match.Groups[1].Value.Split(',');
                if (!match.Success || numbers.Length % 3 != 0)
                {
                    errors.AppendLine("Cannot read the vertices of " + item.Key);
                    continue;
                }
                StringBuilder model = new StringBuilder();
                for (int i = 0; i < numbers.Length; i += 3)
                    model.AppendLine(Coordinate(numbers[i]) + " " + Coordinate(numbers[i + 1]) + " " + Coordinate(numbers[i + 2]));
                File.WriteAllText(Path.Combine(projDir, item.Value + ".xnb"), model.ToString());
            }
            return errors.Length > 0 ? errors.ToString() : null;
        }

        static string Coordinate(string number)
        {
            return float.Parse(number.Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    }
}
