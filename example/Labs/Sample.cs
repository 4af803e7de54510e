using LaborantLib;
using LaborantLib.Helpers;

// A sample lab: a box and a pyramid (converted from FBX on first load) with a caption; the pyramid turns.
// Check answers true once an object has been pressed with the mouse.
public class SampleLab
{
    static ObjectNode root;
    static bool pressed = false;

    public static void Create(ObjectNode on)
    {
        root = on;
        on.Create("box", "box", 0, 0, -2);
        on.CreateAC("pyramid", "pyramid", 0, 0, 2).Illuminate = true;
        MeshCaption caption = on.CreateCaption("caption", 20);
        caption.SetText("Press an object");
        caption.SetPos(0, 2, -3);
        graph3d.CalcSumBoundingSphere(on);
        CameraHelper.SetCamTarg(0, 0, 0);
        CameraHelper.SetCamPos(0, 3, 12);
    }

    public static void Step()
    {
        root.Object("pyramid").a_position.Y += 0.02f;
        if (root.Object("box").MouseDown || root.Object("pyramid").MouseDown)
            pressed = true;
    }

    public static bool Check()
    {
        return pressed;
    }
}
