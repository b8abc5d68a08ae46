// Stands in for the Unity engine (not Unity): the device's input, set by the host before a frame,
// and picking with a plain camera and sphere colliders. No physics is simulated.
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static bool mouseDown;
        static string buttonHeld;

        public static Vector3 mousePosition { get; private set; }

        public static Gyroscope gyro { get; } = new Gyroscope();

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetButton(string buttonName) => buttonName == buttonHeld;

        // For the host: a touch that begins and a mouse press at one screen point, for the next frame.
        public static void Tap(Vector2 position)
        {
            touches = new[] { new Touch { position = position, phase = TouchPhase.Began } };
            mouseDown = true;
            mousePosition = position;
        }

        // For the host: a button held down through the next frame.
        public static void Hold(string buttonName)
        {
            buttonHeld = buttonName;
        }

        internal static void EndFrame()
        {
            touches = new Touch[0];
            mouseDown = false;
            buttonHeld = null;
        }
    }

    public static class Application
    {
        public static bool isMobilePlatform;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    // A plain camera: it looks along +z and does not turn; a screen point is an offset from it.
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = transform.position + position, direction = new Vector3(0f, 0f, 1f) };
        }
    }

    public static class Physics
    {
        // The nearest active sphere collider that the ray crosses, with its centre ahead of the start.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            Vector3 direction = ray.direction * (1f / ray.direction.magnitude);
            foreach (SphereCollider collider in Engine.sceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<SphereCollider>()).Where(c => c != null))
            {
                Vector3 toCentre = collider.transform.position - ray.origin;
                float ahead = toCentre.x * direction.x + toCentre.y * direction.y + toCentre.z * direction.z;
                float aside = (toCentre - direction * ahead).magnitude;
                if (ahead > 0f && aside <= collider.radius && ahead < nearest)
                {
                    nearest = ahead;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }
}
