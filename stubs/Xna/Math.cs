// Stand-in for the math types of XNA Framework 3.1 (namespace Microsoft.Xna.Framework), which is not
// served for this platform. Picking, bounding spheres and the camera rest on these, so they compute for
// real; the matrix work is handed on to System.Numerics, whose row-vector layout is the one XNA uses.
using System;
using Num = System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 operator *(Vector2 value, float scale)
        {
            return new Vector2(value.X * scale, value.Y * scale);
        }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 Up { get { return new Vector3(0, 1, 0); } }

        public float Length()
        {
            return ToNumerics().Length();
        }

        public void Normalize()
        {
            this = From(Num.Vector3.Normalize(ToNumerics()));
        }

        public static Vector3 Transform(Vector3 position, Matrix matrix)
        {
            return From(Num.Vector3.Transform(position.ToNumerics(), matrix.Value));
        }

        public static Vector3 TransformNormal(Vector3 normal, Matrix matrix)
        {
            return From(Num.Vector3.TransformNormal(normal.ToNumerics(), matrix.Value));
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 operator *(Vector3 value, float scale)
        {
            return new Vector3(value.X * scale, value.Y * scale, value.Z * scale);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector3 && this == (Vector3)obj;
        }

        public override int GetHashCode()
        {
            return ToNumerics().GetHashCode();
        }

        internal Num.Vector3 ToNumerics()
        {
            return new Num.Vector3(X, Y, Z);
        }

        internal static Vector3 From(Num.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public struct Matrix
    {
        internal Num.Matrix4x4 Value;

        Matrix(Num.Matrix4x4 value)
        {
            Value = value;
        }

        public static Matrix Identity { get { return new Matrix(Num.Matrix4x4.Identity); } }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            return new Matrix(a.Value * b.Value);
        }

        public static Matrix CreateScale(float scale)
        {
            return new Matrix(Num.Matrix4x4.CreateScale(scale));
        }

        public static Matrix CreateScale(Vector3 scales)
        {
            return new Matrix(Num.Matrix4x4.CreateScale(scales.ToNumerics()));
        }

        public static void CreateFromAxisAngle(ref Vector3 axis, float angle, out Matrix result)
        {
            result = new Matrix(Num.Matrix4x4.CreateFromAxisAngle(axis.ToNumerics(), angle));
        }

        public static Matrix CreateRotationX(float radians)
        {
            return new Matrix(Num.Matrix4x4.CreateRotationX(radians));
        }

        public static Matrix CreateRotationY(float radians)
        {
            return new Matrix(Num.Matrix4x4.CreateRotationY(radians));
        }

        public static Matrix CreateRotationZ(float radians)
        {
            return new Matrix(Num.Matrix4x4.CreateRotationZ(radians));
        }

        public static Matrix CreateTranslation(Vector3 position)
        {
            return new Matrix(Num.Matrix4x4.CreateTranslation(position.ToNumerics()));
        }

        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlane, float farPlane)
        {
            return new Matrix(Num.Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlane, farPlane));
        }

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            return new Matrix(Num.Matrix4x4.CreateLookAt(cameraPosition.ToNumerics(), cameraTarget.ToNumerics(), cameraUpVector.ToNumerics()));
        }
    }

    public static class MathHelper
    {
        public static float ToRadians(float degrees)
        {
            return (float)(degrees * Math.PI / 180.0);
        }
    }

    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;

        public BoundingSphere(Vector3 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        /// <summary>The smallest sphere that holds both spheres.</summary>
        public static BoundingSphere CreateMerged(BoundingSphere original, BoundingSphere additional)
        {
            Vector3 offset = additional.Center - original.Center;
            float distance = offset.Length();
            if (distance + additional.Radius <= original.Radius)
                return original;
            if (distance + original.Radius <= additional.Radius)
                return additional;
            float radius = (distance + original.Radius + additional.Radius) / 2;
            return new BoundingSphere(original.Center + offset * ((radius - original.Radius) / distance), radius);
        }
    }

    public struct Ray
    {
        public Vector3 Position;
        public Vector3 Direction;

        public Ray(Vector3 position, Vector3 direction)
        {
            Position = position;
            Direction = direction;
        }

        /// <summary>Distance along the ray to the sphere (0 from inside it), or null when the ray misses it.</summary>
        public float? Intersects(BoundingSphere sphere)
        {
            // The direction is normalised here, so the result is a distance in world units
            // whatever the length of Direction. XNA uses Direction as given, so its result is
            // scaled by that length.
            Num.Vector3 toCenter = sphere.Center.ToNumerics() - Position.ToNumerics();
            Num.Vector3 direction = Num.Vector3.Normalize(Direction.ToNumerics());
            float radiusSquared = sphere.Radius * sphere.Radius;
            float distanceSquared = toCenter.LengthSquared();
            if (distanceSquared <= radiusSquared)
                return 0f;
            float along = Num.Vector3.Dot(toCenter, direction);
            if (along < 0)
                return null;
            float missSquared = distanceSquared - along * along;
            if (missSquared > radiusSquared)
                return null;
            return along - (float)Math.Sqrt(radiusSquared - missSquared);
        }
    }
}
