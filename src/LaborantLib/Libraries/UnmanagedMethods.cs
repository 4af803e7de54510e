using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Drawing;

namespace LaborantLib
{
      public static class UnmanagedMethods
      {
            ///<summary>Получение доступа к окну Windows</summary>
            [DllImport("user32")]
            internal static extern IntPtr GetDC(IntPtr hwnd);

            ///<summary>Освобождение ресурсов окна Windows</summary>
            [DllImport("User32.dll")]
            internal static extern int ReleaseDC(IntPtr hwnd, IntPtr dc);
            ///<summary>Функция позволяет установить заставку,когда загружается программа</summary>
            public static void DrawSplash()
            {
                  FileInfo fileinfo = new FileInfo(Assembly.GetExecutingAssembly().Location);// определяет класс, содержащий информацию о текущей сборке (во время выполнения)
                  Logger.CurDir = fileinfo.DirectoryName;//определяет каталог,из которого была загружена сборка

                  //отображаем картинку пока идет загрузка программы
                  IntPtr hwnd = UnmanagedMethods.GetDC(IntPtr.Zero);
                  // GetDC with a zero handle returns the DC of the whole screen, so the splash is
                  // painted over the screen, outside any window.
                  Graphics graph = Graphics.FromHdc(hwnd);//создает графику на основании переданного параметра
                  string dirPath = (new FileInfo(typeof(graph3d).Assembly.Location)).DirectoryName;
                  Bitmap bitmap = new Bitmap(dirPath + @"\Resource\" + "splash.bmp");//теперь все заставка сохраняется в bitmap
                  Logger.WriteLn("Load splash complete");
                  // Assumes a 1280x768 screen, shifted 100 px up and left; a 400x300 image lands
                  // at (340, 134).
                  graph.DrawImage(bitmap, (1280 - bitmap.Width) / 2 - 100, (768 - bitmap.Height) / 2 - 100);
                  // The Graphics is disposed before the DC is released; ReleaseDC must receive the
                  // same zero handle that was passed to GetDC.
                  graph.Dispose();//освобождаем ресурсы
                  UnmanagedMethods.ReleaseDC(IntPtr.Zero, hwnd);//теперь можно обращаться к окну извне через уже теоретически имеющуюся графическую                    
            }
      }
}
