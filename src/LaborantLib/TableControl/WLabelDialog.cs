/*
 * A WPF window that asks for one name: the caller may preset Text, calls ShowDialog and reads Text
 * back when ShowDialog returns true.
 */
using System.Windows;
using System.Windows.Controls;

namespace LaborantLib.TableControl
{
    ///<summary>Окно ввода имени поля, доступного для проверки</summary>
    public class WLabelDialog : Window
    {
        TextBox m_TextBox = new TextBox { MinWidth = 200, Margin = new Thickness(4) };

        public WLabelDialog()
        {
            Title = "Имя поля";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Button ok = new Button { Content = "OK", IsDefault = true, MinWidth = 70, Margin = new Thickness(4) };
            // Only OK sets DialogResult by hand. The IsCancel button closes the window with false,
            // also on Escape, and IsDefault makes Enter press OK.
            ok.Click += delegate { DialogResult = true; };
            Button cancel = new Button { Content = "Отмена", IsCancel = true, MinWidth = 70, Margin = new Thickness(4) };

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel();
            panel.Children.Add(m_TextBox);
            panel.Children.Add(buttons);
            Content = panel;
        }

        public string Text
        {
            get { return m_TextBox.Text; }
            set { m_TextBox.Text = value; }
        }
    }
}
