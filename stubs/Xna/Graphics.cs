// Stand-in for the renderer of XNA Framework 3.1 (namespace Microsoft.Xna.Framework.Graphics), which is
// not served for this platform. It keeps no pixels: Clear, Present, DrawUserPrimitives, Begin/End and
// ModelMesh.Draw do nothing, and render settings are plain properties. Viewport.Unproject computes for real.
using System;
using System.Collections.Generic;
using Num = System.Numerics;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum DeviceType { Hardware }
    public enum SurfaceFormat { Color }
    public enum MultiSampleType { TwoSamples }
    public enum DepthFormat { Depth24 }
    public enum Blend { One, SourceColor, InverseDestinationColor }
    public enum BlendFunction { Add }
    public enum CullMode { None }
    public enum TextureAddressMode { Wrap }
    public enum PrimitiveType { LineList, TriangleList }

    public struct Color
    {
        byte r, g, b;

        public Color(byte r, byte g, byte b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color LightGray { get { return new Color(211, 211, 211); } }
    }

    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }

    public class GraphicsAdapter
    {
        public static GraphicsAdapter DefaultAdapter { get { return new GraphicsAdapter(); } }
    }

    public class PresentationParameters
    {
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public SurfaceFormat BackBufferFormat { get; set; }
        public MultiSampleType MultiSampleType { get; set; }
        public bool EnableAutoDepthStencil { get; set; }
        public DepthFormat AutoDepthStencilFormat { get; set; }
    }

    public class RenderState
    {
        public bool MultiSampleAntiAlias { get; set; }
        public bool DepthBufferEnable { get; set; }
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
        public BlendFunction BlendFunction { get; set; }
        public CullMode CullMode { get; set; }
    }

    public class SamplerState
    {
        public TextureAddressMode AddressU { get; set; }
        public TextureAddressMode AddressV { get; set; }
    }

    public struct Viewport
    {
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>Takes a point on the screen (x, y in pixels, z the depth from 0 to 1) back into world space.</summary>
        public Vector3 Unproject(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            Num.Matrix4x4 inverse;
            Num.Matrix4x4.Invert((world * view * projection).Value, out inverse);
            // Takes the viewport's corner as the origin and z as depth unchanged, whereas XNA's
            // Unproject also subtracts the viewport's X and Y and scales z by MinDepth and
            // MaxDepth, which this viewport lacks.
            Num.Vector4 clip = new Num.Vector4(source.X / Width * 2 - 1, 1 - source.Y / Height * 2, source.Z, 1);
            Num.Vector4 point = Num.Vector4.Transform(clip, inverse);
            return new Vector3(point.X / point.W, point.Y / point.W, point.Z / point.W);
        }
    }

    public class GraphicsDevice : IDisposable
    {
        PresentationParameters parameters;
        /// <summary>
        /// Only one sampler slot, so any index above 0 throws, whereas XNA's SamplerStates has a
        /// slot per texture stage.
        /// </summary>
        SamplerState[] samplerStates = { new SamplerState() };

        public GraphicsDevice(GraphicsAdapter adapter, DeviceType deviceType, IntPtr renderWindowHandle, PresentationParameters presentationParameters)
        {
            parameters = presentationParameters;
            RenderState = new RenderState();
        }

        public RenderState RenderState { get; private set; }
        public SamplerState[] SamplerStates { get { return samplerStates; } }
        public VertexDeclaration VertexDeclaration { get; set; }

        public Viewport Viewport
        {
            // Read-only here and rebuilt from the latest back-buffer size on each get, whereas in
            // XNA Viewport is a settable device property.
            get { return new Viewport { Width = parameters.BackBufferWidth, Height = parameters.BackBufferHeight }; }
        }

        /// <summary>
        /// Does nothing here, whereas XNA's Reset resets the device with its current presentation
        /// parameters.
        /// </summary>
        public void Reset()
        {
        }

        public void Reset(PresentationParameters presentationParameters)
        {
            parameters = presentationParameters;
        }

        public void Clear(Color color)
        {
        }

        public void Present()
        {
        }

        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount)
        {
        }

        public void Dispose()
        {
        }
    }

    public struct VertexElement
    {
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
        }
    }

    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public VertexPositionColor(Vector3 position, Color color)
        {
            Position = position;
            Color = color;
        }
    }

    public struct VertexPositionTexture
    {
        public Vector3 Position;
        public Vector2 TextureCoordinate;

        /// <summary>
        /// Two empty elements here, whereas in XNA they describe the position and
        /// texture-coordinate layout.
        /// </summary>
        public static readonly VertexElement[] VertexElements = new VertexElement[2];
    }

    public class Texture2D
    {
    }

    public class EffectPool
    {
    }

    public class EffectPass
    {
        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class EffectTechnique
    {
        public EffectPass[] Passes = { new EffectPass() };
    }

    public class Effect
    {
        public EffectTechnique CurrentTechnique = new EffectTechnique();

        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device, EffectPool effectPool)
        {
        }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public Vector3 AmbientLightColor { get; set; }
        public Vector3 DiffuseColor { get; set; }
        public bool LightingEnabled { get; set; }
        public bool TextureEnabled { get; set; }
        public Texture2D Texture { get; set; }

        /// <summary>
        /// Only turns lighting on and zeroes ambient light, whereas XNA's EnableDefaultLighting
        /// also sets up three directional lights and a small non-zero ambient color.
        /// </summary>
        public void EnableDefaultLighting()
        {
            LightingEnabled = true;
            AmbientLightColor = Vector3.Zero;
        }
    }

    public class ModelBone
    {
        public int Index { get; internal set; }
    }

    public class ModelMesh
    {
        public BoundingSphere BoundingSphere { get; internal set; }
        public ModelBone ParentBone { get; internal set; }
        public List<Effect> Effects { get; internal set; }

        public void Draw()
        {
        }
    }

    /// <summary>A model of one bone and one mesh, whose bounding sphere holds the model's points.</summary>
    public class Model
    {
        public List<ModelBone> Bones { get; private set; }
        public List<ModelMesh> Meshes { get; private set; }

        internal Model(IList<Vector3> points)
        {
            Vector3 min = points[0], max = points[0];
            foreach (Vector3 p in points)
            {
                min = new Vector3(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y), Math.Min(min.Z, p.Z));
                max = new Vector3(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y), Math.Max(max.Z, p.Z));
            }
            Vector3 center = (min + max) * 0.5f;
            float radius = 0;
            foreach (Vector3 p in points)
                radius = Math.Max(radius, (p - center).Length());

            ModelBone root = new ModelBone();
            Bones = new List<ModelBone> { root };
            ModelMesh mesh = new ModelMesh { BoundingSphere = new BoundingSphere(center, radius), ParentBone = root };
            mesh.Effects = new List<Effect> { new BasicEffect(null, null) };
            Meshes = new List<ModelMesh> { mesh };
        }

        /// <summary>The one bone sits at the model's origin.</summary>
        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            foreach (ModelBone bone in Bones)
                destinationBoneTransforms[bone.Index] = Matrix.Identity;
        }
    }
}
