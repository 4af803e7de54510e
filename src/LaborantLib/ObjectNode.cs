/*
 * A scene-graph node that holds an optional XNA model, transform and motion data, and a set of
 * children keyed by name. Draw and CalcBs walk the tree depth first. At each level they multiply
 * the node's own matrix from graph3d.CreateWorld onto the matrix passed down, so a child's
 * placement is relative to its parent. The Create family adds a named child. Depending on the
 * overload, it sets a position and loads a model, then computes a bounding sphere, builds that
 * sphere's vertices and picks a random color. Child names must be unique within one parent.
 */
using System;
using System.Collections.Generic;
using Laborant;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LaborantLib
{
    public class ObjectNode
    {
        /// <summary>
        /// Children keyed by name; Object, Draw, Release and the bounding-sphere walk all go
        /// through this dictionary.
        /// </summary>
        public Dictionary<string, ObjectNode> m_objects;
        public string Name;
        public Vector3 SphereColor;
        
        public Model model;

        public Vector3 velocity;
        public Vector3 acseleration;
        /// <summary>
        /// Backing value for position, stored with X and Z possibly swapped by the setter.
        /// </summary>
        Vector3 m_position;

        public Vector3 a_velocity;
        public Vector3 a_acceleration;
        public Vector3 a_position;


        public float angle = 0;
        public bool isSphere = false;
        public bool MouseDown = false;
        public bool MouseClick = false;
        public Vector3 position
        {
            get { return m_position; }
            set
            {
                // When Settings.Properties.Coordinates is Change, X and Z swap on write. Setting
                // (1, 2, 3) stores (3, 2, 1), and the getter returns (3, 2, 1) unchanged. The
                // setting in force at assignment time decides the stored value.
                if (Settings.Properties.Coordinates == LaborantLib.Settings.Coordinate.Change) 
                {
                    m_position = new Vector3(value.Z, value.Y, value.X);
                }
                else
                    m_position = new Vector3(value.X, value.Y, value.Z);
            }
        }
        public ObjectNode Get() { return this; }
        public float scale = 1.0f;
        public float scaleSphere = 1.0f;
        public bool Visible = true;
        public bool AlphaEnable = false;
        public bool Illuminate = false;
        public Vector3 scale3 = new Vector3(1f,1f,1f);
        public VertexPositionColor[] Sphere;

        public ObjectNode()
        {
            m_objects = new Dictionary<string, ObjectNode>();
        }

        /// <summary>
        /// An unknown name throws a plain Exception carrying the name, not KeyNotFoundException.
        /// </summary>
        public ObjectNode Object(string name)
        {
            if (m_objects.ContainsKey(name))
            {
                return m_objects[name];
            }
            throw new Exception("Нет объекта c именем " + name + " по пути ...");
        }

        public BoundingSphere CalcBs(Matrix outWorld)
        {
            BoundingSphere bs = new BoundingSphere();
            // The walk starts from a default sphere (center at the origin, radius 0), which every
            // merge then builds on.
            return RecursCalcSphere(this, ref bs, outWorld);
        }

        /// <summary>
        /// A leaf with a model returns its own transformed sphere, and a leaf without one returns a
        /// default sphere. An inner node merges its children's spheres, passing each child this
        /// node's world matrix times outWorld. Only leaves contribute geometry, and bs is passed by
        /// ref so nested levels merge into the same accumulator.
        /// </summary>
        private BoundingSphere RecursCalcSphere(ObjectNode on, ref BoundingSphere bs, Matrix outWorld)
        {
            if (on.m_objects.Count == 0)
            {
                if (on.model != null)
                {
                    return on.CurrentCalcBs(outWorld);
                }
            }
            else
            {
                foreach (var pair in on.m_objects)
                {
                    bs = BoundingSphere.CreateMerged(bs, RecursCalcSphere(pair.Value, ref bs, graph3d.CreateWorld(on) * outWorld));
                }
                return bs;
            }

            return new BoundingSphere();
        }

        /// <summary>
        /// Copies each bone's absolute transform and moves every mesh's sphere by its parent bone
        /// before merging. It then moves the merged sphere by this node's world matrix followed by
        /// outWorld. Without a model it returns a default sphere.
        /// </summary>
        public virtual BoundingSphere CurrentCalcBs(Matrix outWorld) 
        {
            if (model != null)
            {
                Matrix[] bones = new Matrix[model.Bones.Count];
                model.CopyAbsoluteBoneTransformsTo(bones);

                BoundingSphere temp = new BoundingSphere();
                Matrix meshWorld = graph3d.CreateWorld(this);
                foreach (ModelMesh mesh in model.Meshes)
                {
                    Matrix meshTransform = bones[mesh.ParentBone.Index];
                    temp = BoundingSphere.CreateMerged(temp, Geometric.TransformSphere(mesh.BoundingSphere, meshTransform));
                }

                // The node's own matrix comes first and the parent's second, so the local
                // transform applies before the parent's under XNA's row-vector order.
                Matrix worldMatrix = meshWorld * outWorld;                
                return Geometric.TransformSphere(temp, worldMatrix);
            }

            return new BoundingSphere();
        }

        public void Restore() { }

        /// <summary>
        /// Releases children depth first, then empties the dictionary. The node's own model field
        /// is left as is.
        /// </summary>
        public void Release()
        {            
            if (m_objects != null)
            {
                foreach (var child in m_objects)
                {
                    child.Value.Release();
                }
                m_objects.Clear();
            }
        }

        

        /// <summary>
        /// Visible only gates this node's own model; children are still drawn, each with this
        /// node's world matrix times outWorld.
        /// </summary>
        public virtual void Draw(Matrix outWorld)
        {
            if (model != null)
            {
                if (Visible)
                {
                    graph3d.DrawObject(this, outWorld);
                }
            }

            if (m_objects != null)
            {
                foreach (var child in m_objects)
                {
                    child.Value.Draw(graph3d.CreateWorld(this) * outWorld);
                }
            }
        }

        /// <summary>
        /// The position goes through the property, so the X/Z swap applies. CalcBs with Identity
        /// still includes the child's own world matrix, so the sphere lies in this node's space.
        /// Each SphereColor component falls in [0, 10).
        /// </summary>
        public void Create(string name, string modelname, Vector3 position)
        {
            ObjectNode child = new ObjectNode();
            child.position = position;
            child.model = ModelLoader.Load(modelname);

            BoundingSphere bs = child.CalcBs(Matrix.Identity);
            Geometric.CreateSphere(ref child.Sphere, bs.Center, bs.Radius);
            child.SphereColor = new Vector3((float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10);

            child.Name = name;

            child.angle = 0.0f;
            // Dictionary.Add throws ArgumentException on a duplicate name, and by then the model
            // has already been loaded.
            m_objects.Add(name, child);
        }

        public void Create(string name, string modelname, float x, float y, float z)
        {
            ObjectNode child = new ObjectNode();           
            child.position = new Vector3(x, y, z);
            child.model = ModelLoader.Load(modelname);

            BoundingSphere bs = child.CalcBs(Matrix.Identity);
            Geometric.CreateSphere(ref child.Sphere, bs.Center, bs.Radius);
            child.SphereColor = new Vector3((float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10);

            child.Name = name;
            child.angle = 0.0f;
            m_objects.Add(name, child);
        }

        /// <summary>
        /// The child has no model and no children, so CalcBs yields a default sphere and the sphere
        /// vertices are built with radius 0 at the origin.
        /// </summary>
        public void Create(string name, Vector3 position)
        {
            ObjectNode child = new ObjectNode();
            child.position = position;

            BoundingSphere bs = child.CalcBs(Matrix.Identity);
            Geometric.CreateSphere(ref child.Sphere, bs.Center, bs.Radius);
            child.SphereColor = new Vector3((float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10);

            child.Name = name;
            child.angle = 0.0f;
            m_objects.Add(name, child);
        }

        /// <summary>
        /// Like the overload above, but leaves position at its default zero vector.
        /// </summary>
        public void Create(string name)
        {
            ObjectNode child = new ObjectNode();

            BoundingSphere bs = child.CalcBs(Matrix.Identity);
            Geometric.CreateSphere(ref child.Sphere, bs.Center, bs.Radius);
            child.SphereColor = new Vector3((float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10);

            child.Name = name;
            child.angle = 0.0f;
            m_objects.Add(name, child);
        }

        public void Create(string name, string modelname)
        {
            ObjectNode child = new ObjectNode();
            child.position = new Vector3();
            child.model = ModelLoader.Load(modelname);

            BoundingSphere bs = child.CalcBs(Matrix.Identity);
            Geometric.CreateSphere(ref child.Sphere, bs.Center, bs.Radius);
            child.SphereColor = new Vector3((float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10);

            child.Name = name;
            child.angle = 0.0f;
            m_objects.Add(name, child);
        }
        /// <summary>
        /// Same steps as Create(name, modelname), but returns the new child so the caller can
        /// configure it further.
        /// </summary>
        public ObjectNode CreateA(string name, string modelname)
        {
            ObjectNode child = new ObjectNode();
            child.position = new Vector3();
            child.model = ModelLoader.Load(modelname);

            BoundingSphere bs = child.CalcBs(Matrix.Identity);
            Geometric.CreateSphere(ref child.Sphere, bs.Center, bs.Radius);
            child.SphereColor = new Vector3((float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10);

            child.Name = name;
            child.angle = 0.0f;
            m_objects.Add(name, child);
            return child;
        }

        /// <summary>
        /// modelname is not used, so the child has no model and gets a radius-0 sphere at the
        /// origin.
        /// </summary>
        public ObjectNode Create0(string name, string modelname)
        {
            ObjectNode child = new ObjectNode();
            child.position = new Vector3();

            BoundingSphere bs = child.CalcBs(Matrix.Identity);
            Geometric.CreateSphere(ref child.Sphere, bs.Center, bs.Radius);
            child.SphereColor = new Vector3((float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10);

            child.Name = name;
            child.angle = 0.0f;
            m_objects.Add(name, child);
            return child;
        }

        /// <summary>
        /// Combines a model, an explicit position and a returned child.
        /// </summary>
        public ObjectNode CreateAC(string name, string modelname, float x, float y, float z)
        {
            ObjectNode child = new ObjectNode();
            child.position = new Vector3(x, y, z);
            child.model = ModelLoader.Load(modelname);

            BoundingSphere bs = child.CalcBs(Matrix.Identity);
            Geometric.CreateSphere(ref child.Sphere, bs.Center, bs.Radius);
            child.SphereColor = new Vector3((float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10, (float)graph3d.r.NextDouble() * 10);

            child.Name = name;
            child.angle = 0.0f;
            m_objects.Add(name, child);
            return child;
        }

        /// <summary>
        /// The MeshCaption goes straight into the children, without the Name, sphere or color setup
        /// the other Create methods do.
        /// </summary>
        public MeshCaption CreateCaption(string name, int len)
        {
            MeshCaption child = new MeshCaption(len);
            m_objects.Add(name, child);
            return child;
        }

        /// <summary>
        /// SetPos and SetPosition write through the position property, so the X/Z swap applies.
        /// SetAPos and SetAPosition write a_position directly, with no swap.
        /// </summary>
        public void SetPos(float x, float y, float z)
        {
            position = new Vector3(x, y, z);
        }

        public void SetPosition(float x, float y, float z)
        {
            position = new Vector3(x, y, z);
        }

        public void SetAPos(float x, float y, float z)
        {
            a_position = new Vector3(x, y, z);
        }

        public void SetAPosition(float x, float y, float z)
        {
            a_position = new Vector3(x, y, z);
        }

        /// <summary>
        /// Thin wrappers over Vector3 construction, addition and Math.Cos/Math.Sin, taking angles
        /// in radians.
        /// </summary>
        public Vector3 vec3(float x, float y, float z)
        {
            return new Vector3(x, y, z);
        }

        public Vector3 addvec3(Vector3 v1, Vector3 v2)
        {
            return v1 + v2;
        }

        public double cos(double x)
        {
            return Math.Cos(x);
        }

        public double sin(double x)
        {
            return Math.Sin(x);
        }
    }
}
