// Stand-in for the Unity engine, not Unity's own code: boxes, rays, collisions, the camera and input.
namespace UnityEngine
{
    /// <summary>A 3D box centred on its object, of the size that the host sets.</summary>
    public class Collider : Behaviour
    {
        public Vector3 size;
    }

    /// <summary>A 2D box centred on its object, of the size that the host sets.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { collider = (Collider)Engine.Cast(false, ray.origin, ray.direction) };
            return hitInfo.collider != null;
        }
    }

    public static class Physics2D
    {
        /// <summary>A zero direction finds the box under the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = (Collider2D)Engine.Cast(true, origin, direction) };
    }

    /// <summary>Screen and world agree in x and y; rays go along +z.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, transform.position.z + position.z);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>The host sets the finger or the mouse before each frame.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mouse;
        public static bool mouseButton;
        internal static bool wasPressed;

        public static int touchCount => touches.Length;

        /// <summary>Follows the first touch while a finger is down, as on a phone.</summary>
        public static Vector3 mousePosition => touches.Length > 0 ? touches[0].position : mouse;

        public static bool GetMouseButton(int button) => button == 0 && mouseButton;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButton && !wasPressed;
    }
}
