using Microsoft.Xna.Framework;

namespace LaborantLib
{
    ///<summary>Камера: левая кнопка мыши вращает её вокруг цели или нажимает объекты под курсором,
    ///клавиши Up/Down приближают и удаляют её</summary>
    public static class Camera
    {
        const float RotationSpeed = 0.01f;
        const float ZoomSpeed = 0.02f;

        public static Vector3 CamPosition = new Vector3(0, 0, 10);
        public static Vector3 CamTarget = Vector3.Zero;
        public static BoundingSphere BigBoundingSphere = new BoundingSphere(Vector3.Zero, 10);
        public static bool IsZoomP = false;
        public static bool IsZoomM = false;
        public static System.Drawing.Point newMousePoint;
        public static System.Drawing.Point lastMousePoint;

        ///<summary>Движение курсора: выбор объектов под ним, нажатие на них или вращение камеры</summary>
        public static void OnMouseMove(System.Drawing.Point point, ObjectNode on)
        {
            newMousePoint = point;
            Collisions.collisionRay = graph3d.CreateRay(point.X, point.Y);
            Collisions.CollisionMove(on, Collisions.collisionRay);
            if (InputManager.IsLeftPressed)
            {
                if (InputManager.holdLeft || Collisions.interectlist.Count > 0)
                {
                    foreach (ObjectNode picked in Collisions.interectlist)
                        picked.MouseDown = true;
                    InputManager.holdLeft = true;
                }
                else
                    Rotate((newMousePoint.X - lastMousePoint.X) * RotationSpeed, (newMousePoint.Y - lastMousePoint.Y) * RotationSpeed);
            }
            lastMousePoint = newMousePoint;
        }

        ///<summary>Вращение позиции камеры вокруг цели: по горизонтали вокруг оси Up, по вертикали вокруг боковой оси</summary>
        static void Rotate(float yaw, float pitch)
        {
            Vector3 offset = CamPosition - CamTarget;
            Vector3 side = new Vector3(offset.Z, 0, -offset.X);
            Matrix rotation = Matrix.CreateRotationY(-yaw);
            if (side.Length() > 0)
            {
                side.Normalize();
                Matrix tilt;
                Matrix.CreateFromAxisAngle(ref side, -pitch, out tilt);
                rotation = tilt * rotation;
            }
            CamPosition = CamTarget + Vector3.Transform(offset, rotation);
        }

        ///<summary>Вызывается каждый кадр: пока нажата клавиша, приближает камеру к цели (не ближе одного шага) или удаляет от неё</summary>
        public static void Update()
        {
            Vector3 offset = CamPosition - CamTarget;
            float distance = offset.Length();
            float step = BigBoundingSphere.Radius * ZoomSpeed;
            float newDistance = distance;
            if (IsZoomP && distance - step > step)
                newDistance -= step;
            if (IsZoomM)
                newDistance += step;
            if (distance > 0)
                CamPosition = CamTarget + offset * (newDistance / distance);
        }
    }
}
