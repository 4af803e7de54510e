/*
 * Writes error text into a Windows Forms status-bar label supplied through SetOut, which must run
 * before PrintError or ResetBar because the label starts null.
 */
using System;
using System.Windows.Forms;

namespace LaborantLib.Errors
{
    public class ClientErrorProvider : IErrorProvider
    {
        private ToolStripStatusLabel label;
        public void PrintError(Exception e)
        {
            label.Text = e.Message;
        }

        public void ResetBar()
        {
            label.Text = String.Empty;
        }

        public void ShowErrorWindow()
        {

        }

        public void SetOut(object outObject)
        {
            // Any non-null object that is not a ToolStripStatusLabel makes this cast throw.
            label = (ToolStripStatusLabel)outObject;
        }

        public void Print(string s)
        {

        }
    }
}
