using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Windows;
using LaborantLib.xz;

namespace LaborantLib
{      
      ///<summary>Класс-обертка, позволяющий работать с движком XNA
      ///Последовательность действий:
      ///1)Создаем службу
      ///2)Создание загрузчика объектов сложной геометрии, в нем хранится информация об объекте
      ///3)Создание устройства,на котором отображается сцена 
      ///5)функция Update_Device позволяет обновлять отображение сцены
      ///</summary>
      public static class graph3d
      {         
            /// <summary>
            /// One device is shared by every caller of AddRef; referenceCount decides when it is
            /// created and disposed.
            /// </summary>
            public class GraphicsDeviceService : IGraphicsDeviceService
            {
                  static GraphicsDeviceService singletonInstance;
                  /// <summary>
                  /// Количество ссылок на сервис.
                  /// </summary>
                  static int referenceCount;

                  public event EventHandler DeviceCreated;
                  public event EventHandler DeviceDisposing;
                  public event EventHandler DeviceReset;
                  public event EventHandler DeviceResetting;
                  GraphicsDevice graphicsDevice;
                  PresentationParameters parameters;



                  public GraphicsDeviceService(IntPtr windowHandle, int width, int height)
                  {
                        //параметры отображения сцены
                        this.parameters = new PresentationParameters();
                        // A zero-sized back buffer cannot be created, so a minimised or not yet
                        // laid out panel still gets 1x1.
                        parameters.BackBufferWidth = Math.Max(width, 1);
                        parameters.BackBufferHeight = Math.Max(height, 1);
                        parameters.BackBufferFormat = SurfaceFormat.Color;
                        parameters.MultiSampleType = MultiSampleType.TwoSamples;
                        parameters.EnableAutoDepthStencil = true;
                        parameters.AutoDepthStencilFormat = DepthFormat.Depth24;

                        // Hardware device only; creation throws if the default adapter cannot
                        // supply one.
                        this.graphicsDevice = new GraphicsDevice(GraphicsAdapter.DefaultAdapter, DeviceType.Hardware, windowHandle, this.parameters);
                  }
                  /// <summary>
                  /// Добавляет отображаемую поверхность для сервиса.
                  /// </summary>
                  public static GraphicsDeviceService AddRef(IntPtr windowHandle,
                                                             int width, int height)
                  {
                        // Увеличиваем счетчик количестве ссылок.
                        if (Interlocked.Increment(ref referenceCount) == 1)
                              singletonInstance = new GraphicsDeviceService(windowHandle, width, height);
                        return singletonInstance;
                  }

                  /// <summary>
                  /// Удаляет ссылку на данный объект.
                  /// </summary>
                  public void Release(bool disposing)
                  {
                        // Счетчик ссылок временит в ноль.
                        if (Interlocked.Decrement(ref referenceCount) == 0)
                        {
                              if (disposing)
                              {
                                    if (DeviceDisposing != null)
                                          DeviceDisposing(this, EventArgs.Empty);
                                    graphicsDevice.Dispose();
                              }
                              graphicsDevice = null;
                        }
                  }
                  /// <summary>
                  /// Вызывается при изменении размера
                  /// поверхности прорисовки.
                  /// </summary>
                  public void ResetDevice(int width, int height)
                  {
                        // DeviceResetting is raised even when the size check below skips the
                        // reset.
                        if (DeviceResetting != null)
                              DeviceResetting(this, EventArgs.Empty);
                        //другими словами следим за размерами главного окна,если они в норме, 
                        //то создаем видеоустройство на котором будет отображаться 3d сцена
                        if ((width * height) > 0)
                        {
                              parameters.BackBufferWidth = width;
                              parameters.BackBufferHeight = height;
                              graphicsDevice.Reset(parameters);
                              if (DeviceReset != null)
                                    DeviceReset(this, EventArgs.Empty);
                        }

                  }





                  /// <summary>
                  /// Доступ к устройству графики.
                  /// </summary>
                  public GraphicsDevice GraphicsDevice
                  {
                        get { return graphicsDevice; }
                  }



        }

            const bool isDrawSphere = true;
            public static GraphicsDeviceService gdc = null;            
            public static ContentManager contextmanager = null;
            public static GraphicsDevice dev = null;
            static VertexPositionColor[] LineList;
            static BasicEffect basicEffect;
            public static Random r = new Random();
            public static Matrix proj ;
            public static Matrix view ;

            ///<summary>Инициализация переменных для работы с графикой</summary>            
            public static void Init(Panel panel)
            {

                  //порядок создания полезной информации важен,так как каждая предыдущая информация задействуется в последующей     
                  ServiceContainer container = new ServiceContainer();//1)создаем службу,которая является контейнером
                  gdc = new GraphicsDeviceService(panel.Handle, panel.Width, panel.Height);//изменяет параметры графического устройства в случае изменения размера окна
                  container.AddService<IGraphicsDeviceService>(gdc);
                  ContentManager manager = new ContentManager(container);//2)создаем контроллер загрузчика - для загрузки файлов формата.X      
                  manager.RootDirectory = Config.GetVal(ConstClass.ModelsFolder);
                  //создаем устройство,на котором будет отображаться 3d сцена (экран)
                  dev = gdc.GraphicsDevice;

                  // Additive One/One blending is only the starting state: DrawObject turns
                  // blending off after every model.
                  dev.RenderState.MultiSampleAntiAlias = true;
                  dev.RenderState.DepthBufferEnable = true;
                  dev.RenderState.AlphaBlendEnable = true;
                  dev.RenderState.SourceBlend = Blend.One;
                  dev.RenderState.DestinationBlend = Blend.One;
                  // No culling: both faces of every triangle are drawn, whichever way it is wound.
                  dev.RenderState.CullMode = CullMode.None;
                        
                  


                  contextmanager = manager;//создаем загрузчик для устройства
                  //для работы с цветом вершин
                  basicEffect = new BasicEffect(dev, null);



            }

            public static void Reset(Panel panel)
            {
                  if (gdc != null)
                  {
                        // A device reset returns render states to their defaults, so CullMode is
                        // applied again afterwards; the other states set in Init are not.
                        dev.Reset();
                        gdc.ResetDevice(panel.Width, panel.Height);
                        dev.RenderState.CullMode = CullMode.None;
                  }
            }

            public static void RestoreOL(ObjectNode on)
            {
                  on.Restore();
            }
            ///<summary>Подготовка к рисованию на 3d объекте</summary>
            public static void PrepareDraw()
            {                 
                 // Width over height, e.g. 800x600 gives 1.333. The viewport is at least 1 pixel
                 // high, so the divisor is never zero.
                 float f = (float)dev.Viewport.Width / dev.Viewport.Height; //устанавливают отображения на экране пространства
                  // 45 degree vertical field of view; anything nearer than 1 or farther than 10000
                  // units is clipped.
                  graph3d.proj = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), f, 1.0f, 10000f); //проекция, как бы определяют - что и как умещается на экран                  
                  graph3d.view = Matrix.CreateLookAt(Camera.CamPosition, Camera.CamTarget, Vector3.Up);//определяет,какой объект мы хотим просматривать
                              
            }

            ///<summary>Отображение объекта на экране</summary>
            ///<param name="on">Главный объект</param>
            ///<param name="ray">Луч, отображающий точку, по которой идет щелчок мышью</param>
            public static void DrawAll(ObjectNode on,Ray ray)
            {                  
                  //графическое устройство,отображающее 3d сцена
                  dev.Clear(Microsoft.Xna.Framework.Graphics.Color.LightGray );                  
                  // Draws the whole tree from the root with identity as the outer world.
                  on.Draw(Matrix.Identity);                  
                              
                  //передача графических данных с 2d поверхности на 3d сцену
                  dev.Present();                 
            }

            ///<summary>Отображение объекта</summary>            
            ///<param name="on">Главный объект</param>
            ///<param name="outWorld">Мировые координаты</param>
            public static void DrawObject(ObjectNode on,Matrix outWorld)
            {
                  //графическое устройство,отображающее 3d сцена
                 
                  
                  Model model = on.model;//хранит в себе файл формата.X                  
                   // on.model must be set, or this method throws on model.Bones.
                   dev.RenderState.DepthBufferEnable = true;//z - координаты взаимодействуют друг с другом?

                  //Функция позволяет копировать хорошо отполированный объект
                  Matrix[] transforms = new Matrix[model.Bones.Count];
                  // Absolute bone transforms place each mesh relative to the model root before the
                  // object world is applied.
                  model.CopyAbsoluteBoneTransformsTo(transforms);


                 
                  Matrix world = CreateWorld(on) * outWorld;
                  if (on.AlphaEnable)
                  {
                        // These blend states stay set until the AlphaBlendEnable = false after the
                        // meshes, so they affect only this model.
                        dev.RenderState.AlphaBlendEnable = true;
                        dev.RenderState.SourceBlend = Blend.SourceColor;
                        dev.RenderState.DestinationBlend = Blend.InverseDestinationColor;
                        dev.RenderState.BlendFunction = BlendFunction.Add;
                  }
                  
                  //позволяет обтягивать текстуру на объект в случае ее меньшего размера и умещать ее,если текстура большая, чем ее родной объект
                  //
                  // На моделях есть системы координат uv,которые используются при наложении текстур, в Tao для этого используется,
                  // значения системы uv принимаются во внимание лишь при превышении расстояния
                  // ограничения например от нуля до единицы, если превышение происходит, то идет дополнение текстуры 
                  // этими значениями, если xz например не превышает пределов ограничение, то ее значения не учитываются
                  // все очень легко (=

                  // Кроме того, существуют фильтры сглаживания.Фильтры необходимы в случае если на экран хотят вывести
                  // моделей большей плотности чем у текстуры. Например объект, имеет
                  // размер 100х100 пикселей, а размер текстуры к которой можно применить данный объект 
                  // имеет размер 40x40. Тогда фильтр, просчитывает какие пиксели необходимо выбрать для
                  // объекта,расчет идет по усредненному значению отображаемых пикселей.
                  dev.SamplerStates[0].AddressU = TextureAddressMode.Wrap;
                  dev.SamplerStates[0].AddressV = TextureAddressMode.Wrap;
                  foreach (ModelMesh mesh in model.Meshes)
                  {
                  
                        foreach (BasicEffect effect in mesh.Effects)
                        {
                              // EnableDefaultLighting resets the ambient colour every frame, so
                              // the highlight below goes away once the object leaves interectlist.
                              effect.EnableDefaultLighting();                        
                              effect.View = graph3d.view;
                              effect.Projection = graph3d.proj;
                              
                              //Затемнение выбранного объекта
                              if (Collisions.interectlist.Contains(on) && on.Illuminate == true)
                                    effect.AmbientLightColor =  new Vector3(.5f,.5f,.5f);

                              Matrix transform = transforms[mesh.ParentBone.Index];
                              effect.World = transform * world;
                        }

                        mesh.Draw();
                  }
                  // Each object's blending ends here, so the next object starts from blending off.
                  dev.RenderState.AlphaBlendEnable = false;

                  if (on.isSphere)
                        DrawSphere(on.Sphere, on.SphereColor, world);
            }

            /// <summary>
            /// With row vectors, leftmost is applied first: uniform scale, per-axis scale, rotation
            /// by angle about a_velocity, rotations about X, Y, Z by a_position in radians, then
            /// translation to position.
            /// </summary>
            public static Matrix CreateWorld(ObjectNode on)
            {                  
                  Matrix rotation = Matrix.Identity;
                        
                  // A zero a_velocity would give NaN after Normalize, so that rotation is skipped.
                  if (on.a_velocity != new Vector3(0, 0, 0))
                  {                        
                        Vector3 axis = on.a_velocity;
                        axis.Normalize();
                        Matrix.CreateFromAxisAngle(ref axis, on.angle, out rotation);                        
                  }                  
                  //CreateScale - масштабирование объекта по осям x,y,z
                  //Поле angle хранит в себе поворот фигуры
                  //CreateRotation - вращение объекта по осям x,y,z (без двойного угла и трехмерного пространства не обойтись)                  
                  return Matrix.CreateScale(on.scale) * Matrix.CreateScale(on.scale3) * rotation * Matrix.CreateRotationX(on.a_position.X) * Matrix.CreateRotationY(on.a_position.Y) * Matrix.CreateRotationZ(on.a_position.Z)  //произведение матриц маштабирования и поворота
                        * Matrix.CreateTranslation(on.position);                                                                                                           //вычисление графического положения модели
            }

            public static void CalcSumBoundingSphere(ObjectNode on)
            {
                  Camera.BigBoundingSphere = on.CalcBs(Matrix.Identity);
            }
            
            public static void DrawSphere(VertexPositionColor[] vertices,  Microsoft.Xna.Framework.Vector3 color, Matrix world)
            {
                  basicEffect.EnableDefaultLighting();
                  basicEffect.DiffuseColor = color;
                  basicEffect.Projection = proj;
                  basicEffect.World = world;
                  basicEffect.View = view;
                  basicEffect.Begin();
                  foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                  {
                        pass.Begin();
                        graph3d.dev.DrawUserPrimitives<VertexPositionColor>
                              (PrimitiveType.LineList, vertices, 0, (int)(vertices.Count() * 0.5));
                        pass.End();
                  }
                  basicEffect.End();
            }


            /// <summary>
            /// x and y are in viewport pixels. Uses the current proj and view, so PrepareDraw must
            /// have run for the frame.
            /// </summary>
            public static Ray CreateRay(int x, int y)
            {
                  // Unprojecting depth 0 and depth 1 gives the points on the near and far clip
                  // planes under the cursor.
                  Vector3 nearsource = new Vector3(x, y, 0f);
                  Vector3 farsource = new Vector3(x, y, 1f);
                  Matrix world = Matrix.Identity;

                  Vector3 nearPoint = graph3d.dev.Viewport.Unproject(nearsource, graph3d.proj, graph3d.view, world);

                  Vector3 farPoint = graph3d.dev.Viewport.Unproject(farsource, graph3d.proj, graph3d.view, world);


                  Vector3 direction = farPoint - nearPoint;
                  direction.Normalize();

                  return new Ray(nearPoint, direction);
            }

            static void PrepareDrawPrimitives(Ray ray)
            {
                  LineList = new VertexPositionColor[2];
                  LineList[0] = new VertexPositionColor(ray.Position, new Microsoft.Xna.Framework.Graphics.Color(255, 0, 0));
                  // The drawn segment is 100 units long in the ray direction.
                  LineList[1] = new VertexPositionColor(ray.Position + ray.Direction * 100, new Microsoft.Xna.Framework.Graphics.Color(255, 0, 0));
            }

            public static void DrawPrimitives(Ray ray)
            {
                  PrepareDrawPrimitives(ray);
                  
                  basicEffect.EnableDefaultLighting();                  
                  basicEffect.Projection =graph3d.proj ;
                  basicEffect.World = Matrix.Identity;
                  basicEffect.View = graph3d.view ;
                  basicEffect.Begin();
                  foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                  {
                        pass.Begin();                        
                        graph3d.dev.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.LineList, LineList, 0, 1);
                        pass.End();
                  }
                  basicEffect.End();
            }
      }
}
