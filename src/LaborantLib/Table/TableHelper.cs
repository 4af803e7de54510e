/*
 * Loads a table control from a XAML file, reports any load failure on the error bar, and returns
 * null when the path is empty or loading fails. A loaded table is initialized recursively for
 * editor or runtime use and then switched to work mode.
 */
using System;
using System.Windows.Markup;
using System.Xml;
using Editor;

namespace LaborantLib.Table
{
    public static class TableHelper
    {
        public static LaborantTableControl LoadTable(string path, bool inEditor)
        {
            // Clears the bar first so an earlier error is not shown next to this load's result.
            ErrorService.ResetBar();

            LaborantTableControl lTbl = null;

            if (!string.IsNullOrEmpty(path))
            {
                XamlReader reader = new XamlReader();
                // The reader is created outside the try, so a failure opening the file reaches the
                // caller instead of the error bar.
                XmlReader freader = XmlReader.Create(path);
                try
                {
                    // The cast requires the XAML root to be a LaborantTableControl; any other root
                    // throws InvalidCastException, which is caught and reported below.
                    lTbl = (LaborantTableControl)reader.LoadAsync(freader);
                }
                catch (Exception e)
                {
                    ErrorService.PrintError(e);
                }
            }

            if (lTbl != null)
            {
                lTbl.InitRecurs(inEditor);
                lTbl.ToWorkMode();
            }

            return lTbl;
        }
    }
}
