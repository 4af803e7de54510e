using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System.Drawing;
using Rectangle = System.Drawing.Rectangle;

namespace LaborantLib
{
      ///<summary>Отображение ода символа на плоскости</summary>
      class MeshChar
      {
      
            /// <summary>
            /// 16 cells of 32 pixels across give the 512 pixel texture width that SetChar's texel
            /// size assumes.
            /// </summary>
            const int CharSize = 32;//размер символа в пикселях
            const int CharCount = 16;//количество символов в одной строке
           

            public VertexPositionTexture[] vertices;

            public MeshChar(int i)
            {
                  // Two triangles, (0,1,2) and (3,4,5), that cover one unit square; vertices 0 and
                  // 5 are its top-left corner.
                  vertices = new VertexPositionTexture[6];

                  vertices[0].Position = new Vector3(0 + i, 1, 0);
                  vertices[1].Position = new Vector3(1 + i, 1, 0);
                  vertices[2].Position = new Vector3(1 + i, 0, 0);
                  vertices[3].Position = new Vector3(1 + i, 0, 0);
                  vertices[4].Position = new Vector3(0 + i, 0, 0);
                  vertices[5].Position = new Vector3(0 + i, 1, 0);
            }


            public void SetChar(int ichar)
            {
                  Rectangle r = GetRect(ichar);
                  // Converts pixels to texture coordinates for a 512x512 texture, e.g. pixel 39
                  // becomes 39/512 ≈ 0.076.
                  float texelSize =  1f/512;

                  vertices[0].TextureCoordinate = new Vector2(r.X              , r.Y                ) * texelSize;
                  vertices[1].TextureCoordinate = new Vector2(r.X + r.Height, r.Y                   ) * texelSize;
                  vertices[2].TextureCoordinate = new Vector2(r.X + r.Width   , r.Y + r.Height ) * texelSize;
                  vertices[3].TextureCoordinate = new Vector2(r.X + r.Width   , r.Y + r.Height ) * texelSize;
                  vertices[4].TextureCoordinate = new Vector2(r.X              , r.Y + r.Height   ) * texelSize;
                  vertices[5].TextureCoordinate = new Vector2(r.X              , r.Y                ) * texelSize; 
                  
            }


           





            /// <summary>
            /// Inset on each side of a 32 pixel cell, leaving a 32 - 2*7 = 18 pixel glyph area.
            /// </summary>
            const int c = 7;//отступ
            ///<summary>Функция выделяет из текстуры букву</summary>
            //размер изображения 512x512
            //                           отступ x с
            //              область        с  ^
            //              символа       с   |
            //         / ^                с    |
            //        /  |                c    v             
            //И       |  CharSize        0000  -- Отступ y с
            //м       |     -2c           \
            //я       |                    x - 0 (левый верхний угол)
            //        v                     \
            //         /\                  WIDTH
            //         CharSize             \ 
            //         /\                    \
            //        /  \/\/\               \/
            //------------------------------------------------->
            //|   \  /           \  /\       .     /\/\/\
            //|     /              \  \      .        \ /
            //|    /                \  \     .         .--- (символ A)
            //|   /                  \  \    .
            //|  /                    \  \   .
            //| /                   CharSize .
            //|/                       \  \  .
            //|  x                      \  \ .
            //| /\ CharSize              \  \.
            //|/  \/\/\                  \  \\
            // --- (1 символ )            \  /\
            //                             \  
            ///<param name="ichar">Буква</param>
            ///<returns>Координаты буквы</returns>
            Rectangle GetRect(int ichar)
            {
                  // Cell row and column in the 16-wide grid. Example: ichar 65 gives row 4 and
                  // column 1, so the rectangle is (39, 135, 18, 18). SetText passes ASCII values
                  // only, so rows stay within 0..7.
                  int y = ichar / CharCount;
                  int x = ichar % CharCount;

                  


                  Rectangle res = new Rectangle(
                        x * CharSize + c, //левая верхний угол х - координаты в текстуре
                        y * CharSize + c, // левый верхний угол y - координаты в текстуре
                        CharSize - 2 * c, // ширина отдельного символа
                        CharSize - 2 * c// высота отдельного символа
                        );
                  return res;
            }

            public void Draw()
            {
            }


      }
}
