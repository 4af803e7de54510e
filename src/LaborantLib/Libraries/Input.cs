/*
 * Static input handlers shared by WinForms and WPF hosts. Up and Down arrows set and clear the
 * Camera zoom flags, mouse buttons set IsLeftPressed and IsRightPressed, and mouse movement goes
 * to Camera together with the scene root from LabManager. Releasing any mouse button clears
 * MouseDown on every node of the scene tree. All state lives in public static fields, so other
 * code reads the flags between events.
 */
using LaborantLib.Lab;
using Microsoft.Xna.Framework.Graphics;

namespace LaborantLib
{
      ///<summary>Класс,обрабатывающий ввод с клавиатуры и мыши</summary>  
      public static class InputManager
      {
            ///<summary>Переменная,отвечающая за нажатие левой кнопки мыши</summary>
            public static bool IsLeftPressed = false;
            ///<summary>Переменная,отвечающая за нажатие правой кнопки мыши</summary>
            public static bool IsRightPressed = false;

            ///<summary>Нажатие кнопки(WPF)</summary>            
            public static void OnKeyDownWpf(object sender, System.Windows.Input.KeyEventArgs e)
            {
                  // Key down only sets a flag and the matching key-up clears it, so the flag stays
                  // true while the key is held; Up and Down can both be true at once.
                  if (e.Key == System.Windows.Input.Key.Up)
                        Camera.IsZoomP = true;
                  if (e.Key == System.Windows.Input.Key.Down)
                        Camera.IsZoomM = true;
            }


            ///<summary>Нажатие кнопки(WinForm)</summary>            
            public static void OnKeyDownWF(object sender, System.Windows.Forms.KeyEventArgs e)
            {
                  // Same mapping as the WPF handler, using WinForms key codes.
                  if (e.KeyCode == System.Windows.Forms.Keys.Up)
                        Camera.IsZoomP = true;
                  if (e.KeyCode == System.Windows.Forms.Keys.Down)
                        Camera.IsZoomM = true;
            }

            ///<summary>Отпуск кнопки(WPF)</summary>
            public static void OnKeyUpWpf(object sender, System.Windows.Input.KeyEventArgs e)
            {
                  if (e.Key == System.Windows.Input.Key.Up)
                        Camera.IsZoomP = false;
                  if (e.Key == System.Windows.Input.Key.Down)
                        Camera.IsZoomM = false;
            }

            ///<summary>Отпуск кнопки(WinForm)</summary>
            public static void OnKeyUpWF(object sender, System.Windows.Forms.KeyEventArgs e)
            {
                  if (e.KeyCode == System.Windows.Forms.Keys.Up)
                        Camera.IsZoomP = false;
                  if (e.KeyCode == System.Windows.Forms.Keys.Down)
                        Camera.IsZoomM = false;
            }

            ///<summary>Нажатие кнопки мыши</summary>
            public static void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
            {
                  //сбрасываем позиции курсора для корректного вращения при первом шагу
                  Camera.newMousePoint = Camera.lastMousePoint = e.Location;
                  // Left and right are tracked independently, so both flags can be set together.
                  if (e.Button == System.Windows.Forms.MouseButtons.Left)
                        IsLeftPressed = true;
                  if (e.Button == System.Windows.Forms.MouseButtons.Right)
                        IsRightPressed = true;
            }

            ///<summary>Движение курсором</summary>
            public static void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
            {
                  // Every move event is forwarded, whether or not a button is pressed.
                  Camera.OnMouseMove(e.Location, LabManager.on);
            }

            ///<summary>Отпускание кнопки мыши</summary>
            public static void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
            {
                  if (e.Button == System.Windows.Forms.MouseButtons.Left)
                  {
                        IsLeftPressed = false;
                        // holdLeft is cleared only on left release, never on right release.
                        holdLeft = false;                        
                  }
                  if (e.Button == System.Windows.Forms.MouseButtons.Right)
                        IsRightPressed = false;
                  //сброс нажатия на все объекты
                  RecursMouseUp(LabManager.on);
            }
            /// <summary>
            /// Depth-first walk that clears MouseDown on this node, then recurses into each child
            /// in m_objects; a null child map ends that branch.
            /// </summary>
            private static void RecursMouseUp(ObjectNode on)
            {
                  on.MouseDown = false;
                  if (on.m_objects != null)
                   foreach (var child in on.m_objects)
                        RecursMouseUp(child.Value);
                   
            }
            /// <summary>
            /// Public flag that these handlers only reset, on left-button release.
            /// </summary>
            public static bool holdLeft = false;
      }
}
