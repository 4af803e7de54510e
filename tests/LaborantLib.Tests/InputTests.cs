/*
 * Drives InputManager's mouse and key handlers against a two-box lab and checks Camera. A press
 * over an object marks that object without turning the camera, a drag over empty space orbits the
 * camera, and the Up and Down keys zoom it.
 */
using System.Windows.Forms;
using LaborantLib.Helpers;
using LaborantLib.Lab;
using Microsoft.Xna.Framework;
using Xunit;

namespace LaborantLib.Tests
{
    public class InputTests
    {
        public InputTests()
        {
            TestHost.Init();
            // two boxes: "near" at the origin, "far" 30 along X (X and Z are swapped)
            LabManager.LoadScript(TestHost.WriteLab(
                "public static void Create(ObjectNode on) { on.Create(\"near\", \"box\", 0, 0, 0); on.Create(\"far\", \"box\", 0, 0, 30); }"));
            CameraHelper.SetCamTarg(0, 0, 0);
            CameraHelper.SetCamPos(0, 0, 10);
            // A radius of 10 makes each zoom step in Camera.Update 10 × 0.02 = 0.2.
            CameraHelper.SetBBSRadius(10);
            graph3d.PrepareDraw();
        }

        static MouseEventArgs Mouse(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        [Fact]
        public void PressingOnAnObjectMarksOnlyThatOneUntilTheButtonIsReleased()
        {
            ObjectNode near = LabManager.on.Object("near"), far = LabManager.on.Object("far");

            InputManager.OnMouseDown(null, Mouse(200, 150));
            InputManager.OnMouseMove(null, Mouse(202, 151));

            Assert.True(near.MouseDown);
            Assert.False(far.MouseDown);
            Assert.True(InputManager.holdLeft);
            Assert.Equal(new Vector3(0, 0, 10), Camera.CamPosition);

            InputManager.OnMouseUp(null, Mouse(202, 151));
            Assert.False(near.MouseDown);
            Assert.False(InputManager.holdLeft);
        }

        [Fact]
        public void ALeftDragOverEmptySpaceOrbitsTheCameraAroundItsTarget()
        {
            InputManager.OnMouseMove(null, Mouse(20, 20));
            Assert.Equal(new Vector3(0, 0, 10), Camera.CamPosition);

            InputManager.OnMouseDown(null, Mouse(20, 20));
            InputManager.OnMouseMove(null, Mouse(60, 40));
            InputManager.OnMouseUp(null, Mouse(60, 40));

            // Camera.Rotate turns the drag of 40 right and 20 down into a yaw of 0.4 and a pitch
            // of 0.2 radians. Both are rotations about the target, so the distance stays 10 while
            // the camera swings to negative X and upward.
            Assert.Equal(10f, (Camera.CamPosition - Camera.CamTarget).Length(), 3);
            Assert.True(Camera.CamPosition.X < 0);
            Assert.True(Camera.CamPosition.Y > 0);
            Assert.False(LabManager.on.Object("near").MouseDown);
        }

        [Fact]
        public void HoldingAZoomKeyMovesTheCameraButNeverOntoTheTarget()
        {
            InputManager.OnKeyDownWF(null, new KeyEventArgs(Keys.Up));
            Camera.Update();
            Assert.Equal(9.8f, Camera.CamPosition.Z, 3);
            for (int i = 0; i < 100; i++)
                Camera.Update();
            // Camera.Update steps closer only while distance − 0.2 > 0.2, so the camera halts near
            // 0.4 from the target. Float error in the repeated steps can let it take one more step
            // to near 0.2, hence the range.
            Assert.InRange(Camera.CamPosition.Z, 0.19f, 0.41f);
            InputManager.OnKeyUpWF(null, new KeyEventArgs(Keys.Up));

            InputManager.OnKeyDownWF(null, new KeyEventArgs(Keys.Down));
            float before = Camera.CamPosition.Z;
            Camera.Update();
            InputManager.OnKeyUpWF(null, new KeyEventArgs(Keys.Down));
            Camera.Update();
            // Down adds one step of 0.2, and the Update after the key is released must add
            // nothing.
            Assert.Equal(before + 0.2f, Camera.CamPosition.Z, 3);
        }
    }
}
