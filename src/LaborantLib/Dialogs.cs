/*
 * Builds a simple labelled input form. For each given name it appends a DockPanel to the supplied
 * StackPanel, holding a Label with that name followed by an empty TextBox.
 */
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace LaborantLib
{
      public class Dialogs
      {
            public static void CreateUserInputPanel(StackPanel stack,params string[] names)
            {

                  // The method returns nothing and keeps no reference to the boxes, so callers can
                  // reach them only through stack.Children.
                  TextBox TB = null;
                  Label label = null;
                  DockPanel dockpanel = null;
                  foreach(string n in names)
                  {

                        TB = new TextBox();
                        label = new Label();

                        label.Content = n;
                        dockpanel= new DockPanel();
                        dockpanel.Children.Add(label);
                        dockpanel.Children.Add(TB);
                        stack.Children.Add(dockpanel);
                  }

            }
      }
}
