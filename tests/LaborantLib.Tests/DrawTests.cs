/*
 * Checks that graph3d.DrawAll gives a half-grey ambient light only to objects that are both in
 * Collisions.interectlist and marked Illuminate. It also checks that the viewport follows the
 * panel width after graph3d.Reset.
 */
using LaborantLib.Lab;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace LaborantLib.Tests
{
    public class DrawTests
    {
        public DrawTests()
        {
            TestHost.Init();
        }

        [Fact]
        public void DrawAllLightsThePickedObjectsThatAskForIt()
        {
            LabManager.LoadScript(TestHost.WriteLab(
                "public static void Create(ObjectNode on) { on.CreateA(\"box\", \"box\").Illuminate = true; on.Create(\"pyramid\", \"pyramid\"); on.CreateCaption(\"caption\", 4).SetText(\"Lab\"); }"));
            ObjectNode box = LabManager.on.Object("box"), pyramid = LabManager.on.Object("pyramid");
            // Both objects ask for light, but only the box is put in the picked list, so the
            // pyramid must stay unlit.
            pyramid.Illuminate = box.isSphere = true;
            Collisions.interectlist.Clear();
            Collisions.interectlist.Add(box);
            TestHost.Panel.Width = 600;
            graph3d.Reset(TestHost.Panel);

            graph3d.PrepareDraw();
            graph3d.DrawAll(LabManager.on, Collisions.collisionRay);
            graph3d.DrawPrimitives(graph3d.CreateRay(10, 10));

            Assert.Equal(600, graph3d.dev.Viewport.Width);
            Assert.Equal(new Vector3(.5f, .5f, .5f), ((BasicEffect)box.model.Meshes[0].Effects[0]).AmbientLightColor);
            Assert.Equal(Vector3.Zero, ((BasicEffect)pyramid.model.Meshes[0].Effects[0]).AmbientLightColor);
            TestHost.Panel.Width = 400;
            graph3d.Reset(TestHost.Panel);

            // Emptying the list and drawing again must turn the box's light back off, so light
            // from an earlier draw does not stick.
            Collisions.interectlist.Clear();
            graph3d.DrawAll(LabManager.on, Collisions.collisionRay);
            Assert.Equal(Vector3.Zero, ((BasicEffect)box.model.Meshes[0].Effects[0]).AmbientLightColor);
        }
    }
}
