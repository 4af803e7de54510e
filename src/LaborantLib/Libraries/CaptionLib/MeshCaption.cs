/*
 * Renders a fixed-length text caption as a row of textured quads in the 3D scene. The constructor
 * allocates one MeshChar slot per character and loads the font texture through graph3d's content
 * manager. SetText writes each character's texture coordinates into its slot, and Draw sends every
 * slot's two triangles through a BasicEffect using the node's world transform. graph3d's device,
 * content manager and view/projection matrices must be set up before construction and drawing.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Drawing.Imaging;
using LaborantLib.Lab;

namespace LaborantLib
{
      ///<summary>Используется для вывода надписей на 3d объекты
      ///<example>
      ///<para>Последовательность действий</para> 
      ///<para>1. Создаем экземпляр объекта, указывая максимальное количество символов.</para>
      ///<para>2. Используя функцию SetText,указываем текст надписи. Если число символов в строке слишком большое,то оно будет обрезано.</para>
      ///<para>3. Рассчитываем координаты надписи с помощью функции CaptionPosition.</para></example>
      ///</summary>
      public class MeshCaption : ObjectNode
      {            
            MeshChar[] MeshChars = null;//отображаемые символы
            BasicEffect quadEffect = null;//для освещения
            Texture2D texture = null;//текстура символов
            VertexDeclaration quadVertexDecl = null;
            /// <summary>
            /// Len fixes the number of slots: SetText truncates or pads to this count, and Draw
            /// renders every slot.
            /// </summary>
            int Len = 0;//максимальная длина строки

            ///<summary>Конструктор надписи</summary>
            ///<param name="len">Количество отображаемых символов</param>
            public MeshCaption(int len)
            {
                  Len = len;


                  MeshChars = new MeshChar[len];

                  this.quadEffect = new BasicEffect(graph3d.dev, null);
                  // The constructor loads the font by an absolute path next to the executing
                  // assembly, while Restore uses the relative name "font", which the content
                  // manager resolves against its root directory.
                  string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\font";
                  this.texture = graph3d.contextmanager.Load<Texture2D>(path);
                  this.quadVertexDecl = new VertexDeclaration(graph3d.dev, VertexPositionTexture.VertexElements);

                  // Slot i is built at x offset i, so the characters sit side by side, one unit
                  // apart.
                  for (int i = 0; i < len; i++)
                        MeshChars[i] = new MeshChar(i);
            }


            public BoundingSphere CalcBs(Matrix subWorld)
            {
                  BoundingSphere _boundingSphere = new BoundingSphere();
                  return _boundingSphere;
            }

            public void SetText(string text)
            {
                  // Example: with Len 5, "Hello world" becomes "Hello"; a three-character text
                  // fills slots 0 to 2, and the loop below pads slots 3 and 4.
                  if (text.Length > Len)
                        text = text.Substring(0, Len);
                  byte[] source = System.Text.Encoding.Unicode.GetBytes(text);
                  // ASCII yields one byte per character, so the byte count equals the text length
                  // and the index stays within Len; non-ASCII characters become '?'.
                  byte[] transformed = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.ASCII, source);
                  int i = 0;


                  foreach (int b in transformed)
                        MeshChars[i++].SetChar(b);
                  // Padding with spaces overwrites characters left over from a longer previous
                  // text.
                  while (i < Len)
                        MeshChars[i++].SetChar(' ');

            }

            /// <summary>
            /// Recreates the effect, texture and vertex declaration from graph3d's current device
            /// and content manager.
            /// </summary>
            public void Restore()
            {

                  this.quadEffect = new BasicEffect(graph3d.dev, null);
                  this.texture = graph3d.contextmanager.Load<Texture2D>("font");                
                  this.quadVertexDecl = new VertexDeclaration(graph3d.dev, VertexPositionTexture.VertexElements);
            }

        



            public override void Draw(Matrix subWorld)
            {
                  // The quads are sent as user primitives with no vertex buffer, so the device
                  // needs this declaration set before drawing.
                  graph3d.dev.VertexDeclaration = quadVertexDecl;
                  quadEffect.LightingEnabled = false;


                  // The caption's own scale, rotation and position from CreateWorld apply first,
                  // then the parent transform passed in.
                  quadEffect.World = graph3d.CreateWorld(this) * subWorld;
                  quadEffect.View = graph3d.view;
                  quadEffect.Projection = graph3d.proj;
                  quadEffect.TextureEnabled = true;
                  quadEffect.Texture = this.texture;
                  quadEffect.Begin();
                  foreach (EffectPass pass in quadEffect.CurrentTechnique.Passes)
                  {
                        pass.Begin();
                        // Each slot holds six vertices, i.e. two triangles, hence the primitive
                        // count of 2 per draw call.
                        foreach (MeshChar m in MeshChars)
                              graph3d.dev.DrawUserPrimitives<VertexPositionTexture>(PrimitiveType.TriangleList, m.vertices, 0, 2);
                        pass.End();
                  }

                  quadEffect.End();
            }

            public static void SetVal(float x, int n, int t)
            {

            }
 

      }
}
