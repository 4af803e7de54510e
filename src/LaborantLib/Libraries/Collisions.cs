using System.Collections.Generic;
using LaborantLib.Lab;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LaborantLib
{
      ///<summary>Класс, обрабатывающий щелчки мышью по 3d объекту.
      ///Определяет объект, по которому был совершен щелчок мышью.
      ///Для определения используются лучи,посылающиеся из мест нажатия на 3d объекты.</summary>
      public static class Collisions
      {

            ///<summary>Определяет объект, по которому был совершен щелчок мышью</summary>
            ///<param name="on">Основной объект сцены</param>
            ///<param name="ray">Луч, отправляющийся от места нажатия на сцену</param>
            public static void CollisionMove(ObjectNode on, Ray ray)
            {            
                  // A null root leaves interectlist as it was.
                  if (on != null)
                  {
                        // The list is rebuilt on each call, so it holds only the hits of this ray.
                        interectlist.Clear();
                        BoundingSphere Bs = on.CalcBs(Matrix.Identity);
                     
                        // The root sphere is enlarged by scaleSphere before the test, making the
                        // clickable area bigger or smaller than the model.
                        BoundingSphere sphereFinalBS = new BoundingSphere(Bs.Center , Bs.Radius*on.scaleSphere);                        
                        float? intersects = ray.Intersects(sphereFinalBS);
                        if (intersects.HasValue)
                              CheckIntersectRecurs(on, ray, Matrix.Identity);
                  }
            }

            ///<summary>Рекурсивная функция, проверяющая местоположения луча</summary>      
            static void CheckIntersectRecurs(ObjectNode on, Ray ray, Matrix outWorld)
            {
                  // The root is recognised only by this exact name; every other node reached is
                  // recorded as hit.
                  if (on.Name != "главный объект")
                        interectlist.Add(on);//добавляем объект, по которому был произведен щелчок мышью?
                  // Children are tested only when their parent was hit, so a miss on a parent
                  // sphere skips its whole subtree. Hits are stored in depth-first order, not by
                  // distance along the ray.
                  if (on.m_objects != null)
                        foreach (KeyValuePair<string, ObjectNode> child in on.m_objects)
                        {
                              Matrix oncWorld = graph3d.CreateWorld(on) * outWorld;
                              BoundingSphere childBS = child.Value.CalcBs(Matrix.Identity);
                              // The child sphere is moved into world space with the parent's
                              // accumulated world matrix.
                              BoundingSphere transBS = Geometric.TransformSphere(childBS, oncWorld);
                              BoundingSphere childFinalBS = new BoundingSphere(transBS.Center, transBS.Radius * child.Value.scaleSphere);

                              if (ray.Intersects(childFinalBS).HasValue)
                                    CheckIntersectRecurs(child.Value, ray , oncWorld);

                        }
            }



            ///<summary>Список объектов, по которым произведен щелчок мышью</summary>
            public  static List<ObjectNode> interectlist = new List<ObjectNode>();

            public static Ray collisionRay;
            public static VertexPositionColor[] tempvbs;

         public   static bool isBSEmpty( BoundingSphere _boundingSphere)
            {
                  // Only an exact zero radius counts as empty.
                  if(_boundingSphere.Radius == 0)
                        return true;
                  return false;
            }
          public  static  void RecursNS(ObjectNode on)
            {
                  if (on.m_objects != null)
                        foreach (KeyValuePair<string,ObjectNode> child in on.m_objects)
                        {
                              RecursNS(child.Value);
                        }
            }
      }
}
