/*
 * A 600 by 400 window filled by a read-only rich text box that callers fill directly with error
 * text.
 */
using System.Windows.Forms;

namespace LaborantLib
{
    ///<summary>Окно с подробным текстом ошибки</summary>
    public class ErrorForm : Form
    {
        public RichTextBox richTextBox1 = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };

        public ErrorForm()
        {
            Text = "Ошибка";
            Width = 600;
            Height = 400;
            Controls.Add(richTextBox1);
        }
    }
}
