/*
 * Geometry helpers for debug spheres and picking. CreateSphere fills a vertex array with line
 * segments tracing horizontal circles of a sphere. TransformSphere maps a bounding sphere through
 * a world matrix, which Collisions uses to place child spheres in scene space.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LaborantLib
{
      static class Geometric
      {
            public static void CreateSphere(ref VertexPositionColor[] vertices, Vector3 pos, float rad)
            {
                  const float x1step = .1F;
                  const float x2step = .1F;

                  // Sized as (1/0.1+1)*(1/0.1+1)*2 = 11*11*2 = 242 vertices, two per line segment.
                  vertices = new VertexPositionColor[((int)(((1 / x1step) + 1) * ((1 / x2step) + 1)) * 2)];
                  int j = 0;
                  var SphereColor = new Color(128, 128, 128);
                  // Each x1 is a slice height from -rad toward rad in steps of a tenth of the
                  // diameter. The circle radius is sqrt(rad²−x1²); for example rad 1 and x1 −0.6
                  // give 0.8.
                  for (float x1 = -rad; x1 < rad; x1 += (2 * rad * x1step))
                  {

                        float Radius = (float)Math.Sqrt((rad * rad - x1 * x1));
                        Vector3 prev = new Vector3(Radius * (float)Math.Cos(0), x1, Radius * (float)Math.Sin(0));

                        // Starts one step past angle 0 because prev already holds the angle-0
                        // point. Each pass emits the segment prev→now, closing the ring near 2π.
                        for (float x2 = (2 * (float)Math.PI) * x2step; x2 < (2 * Math.PI) + x2step; x2 += (2 * (float)Math.PI) * x2step)
                        {
                              Vector3 now = new Vector3(Radius * (float)Math.Cos(x2), x1, Radius * (float)Math.Sin(x2));
                              vertices[j++] = new VertexPositionColor(prev + pos, SphereColor);
                              vertices[j++] = new VertexPositionColor(now + pos, SphereColor);
                              prev = now;
                        }
                  }


            }

            ///<summary>Преобразование BoundingSphere согласно трансформации</summary>
            public static BoundingSphere TransformSphere(BoundingSphere bs, Matrix transform)
            {
                  BoundingSphere result;

                  result.Center = Vector3.Transform(bs.Center, transform);

                  Vector3 extent = new Vector3(bs.Radius, bs.Radius, bs.Radius);

                  // TransformNormal ignores translation, so moving an object does not inflate the
                  // radius. The largest scaled component is kept, so a non-uniform scale still
                  // gives a sphere that covers the object.
                  extent = Vector3.TransformNormal(extent, transform);

                  // Определяем максимальное значение покомпонентно
                  // из трех векторов. Для этого пользуемся аналогом
                  // функции Math.Max для 3-х аргументов.
                  result.Radius = Math.Max(extent.X, Math.Max(extent.Y, extent.Z));

                  return result;
            }
      }
}
