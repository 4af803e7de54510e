/*
 * Static shortcuts that set the Camera's position, target and bounding-sphere radius from plain
 * float components, building the XNA Vector3 values for the caller.
 */
namespace LaborantLib.Helpers
{
    public static class CameraHelper
    {
        public static void SetCamPos(float x, float y, float z)
        {
            Camera.CamPosition = new Microsoft.Xna.Framework.Vector3(x, y, z);
        }

        public static void SetCamTarg(float x, float y, float z)
        {
            Camera.CamTarget = new Microsoft.Xna.Framework.Vector3(x, y, z);
        }

        public static void SetBBSRadius(float r)
        {
            Camera.BigBoundingSphere.Radius = r;
        }
    }
}
