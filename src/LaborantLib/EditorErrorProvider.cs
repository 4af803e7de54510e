/*
 * Shows errors and plain messages in a status bar built from a WPF Grid, and keeps the last error
 * text for a modal detail window. SetOut must run before any other method, because it caches the
 * bar's image, label and button in static fields that PrintError, ResetBar, Print and
 * ShowErrorWindow all read. Since those fields are static, every instance drives the same bar.
 * PrintError fills the label, tooltip and stored text, while ResetBar only hides the controls and
 * leaves the stored error text in place.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LaborantLib
{
    public class EditorErrorProvider : IErrorProvider
    {
        private static Grid s_Grid;
        private static Label s_Label;
        private static Button s_Button;
        private static Image s_Image;
        private static string s_ErrorText;

        /// <summary>
        /// Does nothing for a null exception or one with an empty message, so the bar keeps its
        /// current state in those cases.
        /// </summary>
        public void PrintError(System.Exception e)
        {
            if (e != null)
            {
                if (!string.IsNullOrEmpty(e.Message))
                {
                    string logStr = "Message: " + e.Message;

                    if (e.InnerException != null)
                    {
                        logStr += System.Environment.NewLine + "Inner message: " + e.InnerException.Message;
                    }
                    logStr += System.Environment.NewLine + "Stack trace: " + e.StackTrace;

                    s_Label.Visibility = Visibility.Visible;
                    s_Button.Visibility = Visibility.Visible;
                    // The label gets a single-line copy with each newline turned into "; ", and
                    // the tooltip keeps the full multi-line text.
                    s_Label.Content = logStr.Replace(System.Environment.NewLine, "; ");
                    s_Label.ToolTip = logStr;
                    s_Image.Source = new BitmapImage(new System.Uri(@"Images/error.png", System.UriKind.RelativeOrAbsolute));
                    s_ErrorText = logStr;
                }
            }
        }

        public void ResetBar()
        {
            s_Label.Visibility = Visibility.Hidden;
            s_Button.Visibility = Visibility.Hidden;
            s_Image.Source = new BitmapImage(new System.Uri(@"Images/ok.png", System.UriKind.RelativeOrAbsolute));
        }

        public void ShowErrorWindow()
        {
            ErrorForm errorForm = new ErrorForm();
            errorForm.richTextBox1.Text = s_ErrorText;
            errorForm.ShowDialog();
        }

        public void SetOut(object grid)
        {
            s_Grid = (Grid)grid;
            // Expects child 0 to be the Image, child 1 a DockPanel whose first child is the Label,
            // and child 2 the Button; any other layout makes a cast or index throw here.
            s_Label = (Label)((DockPanel)s_Grid.Children[1]).Children[0];
            s_Button = (Button)s_Grid.Children[2];
            s_Image = (Image)s_Grid.Children[0];
        }

        public void Print(string s)
        {
            // Resetting first restores the ok icon and hides the button, so only the label shows
            // the message.
            ResetBar();

            s_Label.Visibility = Visibility.Visible;
            s_Label.Content = s;
        }
    }
}
