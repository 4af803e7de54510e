/*
 * Appends time-stamped lines to log.txt in the folder held by CurDir, and echoes each line to a
 * RichTextBox when one is assigned. WriteNew writes a blank line and a "NEW START" marker to
 * separate runs.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Controls;

namespace LaborantLib
{
    public static class Logger
    {
        private static string FileName = "log.txt";
        public static string CurDir;
        public static RichTextBox rich = null;

        public static void WriteLn(string str) 
        {
            // Changes the process-wide current directory so the relative FileName resolves inside
            // CurDir. CurDir must be set before the first call.
            Directory.SetCurrentDirectory(CurDir);
            StreamWriter log = new StreamWriter(FileName, true, Encoding.UTF8);

            log.AutoFlush = true;
            log.WriteLine("<" + DateTime.Now + ">  " + str);
            log.Close();

            if (rich != null) 
            {
                // The echoed text has no timestamp, unlike the file line.
                rich.AppendText(str + Environment.NewLine);
            }
        }

        public static void WriteNew()
        {
            // No directory change happens here, so the marker goes to log.txt in whatever
            // directory is current at the time of the call.
            StreamWriter log = new StreamWriter(FileName, true, Encoding.UTF8);

            log.AutoFlush = true;
            log.WriteLine();
            log.WriteLine("NEW START");
            log.Close();
        }
    }
}
