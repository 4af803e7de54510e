/*
 * Checks how ObjectNode builds scenes from model files in TestHost.Folder. The coordinate setting
 * decides whether X and Z are swapped, and FBX models are converted to .xnb on first use. Bad
 * names throw, the summed bounding sphere covers nested objects, and captions map characters to
 * font texture cells.
 */
using System;
using System.IO;
using System.Reflection;
using LaborantLib.Settings;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace LaborantLib.Tests
{
    public class SceneTests
    {
        public SceneTests()
        {
            TestHost.Init();
            Properties.Coordinates = Coordinate.Change;
        }

        [Fact]
        public void CreateLoadsAnXnbModelAndSwapsXAndZWhenCoordinatesChange()
        {
            ObjectNode root = new ObjectNode();

            root.Create("box", "box", 1, 2, 3);
            Properties.Coordinates = Coordinate.Standart;
            // Under Standart, the second object keeps its coordinates as given.
            root.CreateAC("other", "box", 1, 2, 3);

            ObjectNode box = root.Object("box");
            Assert.Equal(new Vector3(3, 2, 1), box.position);
            Assert.Equal(new Vector3(1, 2, 3), root.Object("other").position);
            Assert.Equal((float)Math.Sqrt(3), box.model.Meshes[0].BoundingSphere.Radius, 4);
            BoundingSphere bs = box.CalcBs(Matrix.Identity);
            // CalcBs with the identity matrix puts the sphere at the object's swapped position.
            Assert.Equal(new Vector3(3, 2, 1), bs.Center);
        }

        [Fact]
        public void AnFbxModelIsConvertedOnFirstLoad()
        {
            ObjectNode root = new ObjectNode();

            ObjectNode pyramid = root.CreateA("pyramid", "pyramid");

            // The first CreateA of a model that exists only as FBX must leave pyramid.xnb in the
            // folder.
            Assert.True(File.Exists(Path.Combine(TestHost.Folder, "pyramid.xnb")));
            BoundingSphere bs = pyramid.model.Meshes[0].BoundingSphere;
            Assert.Equal(new Vector3(0, 0, 1), bs.Center);
            Assert.Equal(3f, bs.Radius, 4);
        }

        [Fact]
        public void MissingModelsAndChildNamesThrow()
        {
            ObjectNode root = new ObjectNode();
            // broken.fbx has no Vertices array, so the stub ContentBuilder reports an error and
            // writes no .xnb. ThrowsAny then accepts any IOException, such as the loader's
            // FileNotFoundException.
            File.WriteAllText(Path.Combine(TestHost.Folder, "broken.fbx"), "; FBX 7.3.0 project file\nObjects:  {\n}\n");

            Exception missing = Assert.Throws<Exception>(() => root.Create("a", "nothing"));
            Assert.Contains("nothing", missing.Message);
            Assert.ThrowsAny<IOException>(() => root.Create("b", "broken"));
            // The failed Create left no child named a, so looking it up throws.
            Assert.Throws<Exception>(() => root.Object("a"));
        }

        [Fact]
        public void TheSumBoundingSphereHoldsEveryObject()
        {
            ObjectNode root = new ObjectNode();
            root.Create("left", "box", 0, 0, -5);
            root.Create("right", "box", 0, 0, 5);

            graph3d.CalcSumBoundingSphere(root);

            Assert.Equal(0f, Camera.BigBoundingSphere.Center.X, 4);
            // With the swap the boxes sit at X = −5 and 5, 10 apart, each with radius √3.
            // CreateMerged gives a radius of (10 + √3 + √3) / 2 = 5 + √3 and moves the left centre
            // by 10 × 5 / 10 = 5, to X = 0.
            Assert.Equal(5f + (float)Math.Sqrt(3), Camera.BigBoundingSphere.Radius, 4);

            // a box two levels down lies where its group puts it, as it is drawn
            ObjectNode group = root.Create0("group", null);
            group.SetPos(0, 0, 20);
            group.Create("inner", "box", 0, 0, 0);
            graph3d.CalcSumBoundingSphere(root);
            // The inner box lies at X = 20 through its group, so the merged sphere's far edge must
            // reach 20 + √3.
            Assert.Equal(20f + (float)Math.Sqrt(3), Camera.BigBoundingSphere.Center.X + Camera.BigBoundingSphere.Radius, 3);
        }

        [Fact]
        public void SetTextSetsEachCharacterTextureCoordinatesUpToTheCaptionLength()
        {
            ObjectNode root = new ObjectNode();
            MeshCaption caption = root.CreateCaption("caption", 2);

            // The caption has room for only two characters, so the '!' has no place.
            caption.SetText("AB!");

            Array chars = (Array)typeof(MeshCaption).GetField("MeshChars", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(caption);
            VertexPositionTexture[] a = (VertexPositionTexture[])chars.GetValue(0).GetType().GetField("vertices").GetValue(chars.GetValue(0));
            VertexPositionTexture[] b = (VertexPositionTexture[])chars.GetValue(1).GetType().GetField("vertices").GetValue(chars.GetValue(1));
            // 'A' = 65: column 1, row 4 of 16 by 16 characters of 32 pixels, 7 pixels inside, in a 512 picture
            Assert.Equal((32 + 7) / 512f, a[0].TextureCoordinate.X, 5);
            Assert.Equal((4 * 32 + 7) / 512f, a[0].TextureCoordinate.Y, 5);
            Assert.Equal((2 * 32 + 7) / 512f, b[0].TextureCoordinate.X, 5);

            // a shorter text leaves no old character behind: the rest shows a space (32: column 0, row 2)
            caption.SetText("C");
            Assert.Equal(7 / 512f, b[0].TextureCoordinate.X, 5);
            Assert.Equal((2 * 32 + 7) / 512f, b[0].TextureCoordinate.Y, 5);
            // CreateCaption also registers the caption as a child, so Object returns the same
            // instance.
            Assert.Same(caption, root.Object("caption"));
        }
    }
}
