// Stand-in for Unity's Camera, Screen and Input: a top-down orthographic camera over the
// 1080 x 1920 screen, and the mouse, whose press picks the collider under it; that object gets
// OnMouseDrag every frame while the button is held, then OnMouseUp.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        // A pixel lies 2 x orthographicSize / screen height world units from the next; the ray
        // goes straight down.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 eye = transform.position;
            return new Ray(new Vector3(eye.x + (pos.x - Screen.width / 2f) * unit, eye.y, eye.z + (pos.y - Screen.height / 2f) * unit), Vector3.down);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool pressed, released;
        static GameObject target;

        internal static void SendMouseEvents()
        {
            if (pressed)
                target = Pick();
            pressed = false;
            if (target && released)
                Engine.SendAll(target, "OnMouseUp");
            else if (target)
                Engine.SendAll(target, "OnMouseDrag");
            if (released)
                target = null;
            released = false;
        }

        // The nearest solid collider under the pointer (a trigger lets the press through); a
        // collider of a body stands for the body's object.
        static GameObject Pick()
        {
            Camera camera = Engine.Active()
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            if (camera == null)
                return null;
            Ray ray = camera.ScreenPointToRay(mousePosition);
            Collider nearest = null;
            float distance = float.MaxValue;
            foreach (Collider c in Physics.Colliders().Where(c => !c.isTrigger))
                if (c.Raycast(ray, out RaycastHit hit, distance) && hit.distance < distance)
                {
                    nearest = c;
                    distance = hit.distance;
                }
            if (nearest == null)
                return null;
            return nearest.attachedRigidbody?.gameObject ?? nearest.gameObject;
        }
    }
}
