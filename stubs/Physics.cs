// Stand-in for the Unity engine (not Unity itself): vectors, the camera, the mouse and the raycast,
// written from what src/ and the start call. The camera looks straight down, one unit a pixel.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    /// <summary>
    /// Rotations are kept but not applied: nothing in the game depends on them.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// A unit box around its object's position.
    /// </summary>
    public class BoxCollider : Collider
    {
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(transform.position.x + position.x, transform.position.y, transform.position.z + position.y), new Vector3(0, -1, 0));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x - transform.position.x, position.z - transform.position.z, transform.position.y - position.y);
        }
    }

    public static class Input
    {
        internal static bool mouseDown;
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 can be down here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active collider on the ray: a slab test against each unit box.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (GameObject gameObject in Engine.All())
            {
                Collider collider = gameObject.GetComponent<Collider>();
                if (collider == null || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                Vector3 centre = gameObject.transform.position;
                // A ray whose origin lies inside a box hits it at distance 0 here, while Unity's
                // Physics.Raycast does not detect a collider that contains the ray's origin.
                float near = 0, far = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float origin = Axis(ray.origin, axis), direction = Axis(ray.direction, axis), middle = Axis(centre, axis);
                    if (direction == 0)
                    {
                        if (Math.Abs(origin - middle) > 0.5f)
                        {
                            far = -1;
                        }
                        continue;
                    }
                    float a = (middle - 0.5f - origin) / direction, b = (middle + 0.5f - origin) / direction;
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near <= far && near < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = collider, distance = near };
                }
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }
}
