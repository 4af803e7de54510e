/*
 * Extracts a zero-based line number from an exception message that contains a compiler-style
 * location such as "(12,5)", returning -1 when none can be parsed.
 */
using System;
using System.Linq;

namespace LaborantLib.Lab
{
    public static class CodeHelper
    {
        public static int GetErrorLine(Exception e)
        {
            if (e != null)
            {
                if (!string.IsNullOrEmpty(e.Message))
                {
                    string msgError = e.Message;
                    int first = msgError.IndexOf('(');
                    if (first != -1)
                    {
                        // At most ten characters from the first '(' are inspected. For
                        // "file(12,5): error" this gives "(12,5): er", the comma is at index 3,
                        // "12" parses, and 11 is returned.
                        string line = msgError.Substring(first, Math.Min(10, msgError.Length - first));
                        int last = line.IndexOf(',');
                        int errorLine = -1;
                        if (last != -1 && int.TryParse(line.Substring(1, last - 1), out errorLine))
                        {
                            return errorLine - 1;
                        }
                    }
                    return -1;
                }
            }
            return -1;
        }
    }
}
