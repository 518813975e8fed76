// Stand-in for Unity's physics, plainly: a Rigidbody moves by its velocity each frame and slows to
// rest by a fixed damping; colliders are axis-aligned boxes; a pair that starts to overlap, one of
// them with a Rigidbody, gets OnTriggerEnter where one is a trigger, else OnCollisionEnter, and
// OnCollisionExit when it parts. No bounce, no gravity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction;
        public float staticFriction;
    }

    public class Collider : Component
    {
        static int count;
        [System.NonSerialized] internal int id = ++count;
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 halfSize => Vector3.zero;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body)
                        return body;
                return null;
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 min = transform.position - halfSize, max = transform.position + halfSize;
            float near = 0, far = maxDistance;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = ray.origin[axis], d = ray.direction[axis];
                if (System.Math.Abs(d) < 1e-6f)
                {
                    if (o < min[axis] || o > max[axis])
                        return false;
                    continue;
                }
                float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
                if (near > far)
                    return false;
            }
            hitInfo.point = ray.origin + ray.direction * near;
            hitInfo.distance = near;
            return true;
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, s = halfSize + other.halfSize;
            return System.Math.Abs(d.x) < s.x && System.Math.Abs(d.y) < s.y && System.Math.Abs(d.z) < s.z;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        /// <summary>
        /// The sphere is treated as a box whose half-size is the radius times the scale on each
        /// axis, while Unity's sphere is round and is scaled by the largest axis.
        /// </summary>
        internal override Vector3 halfSize => transform.lossyScale * radius;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 halfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector3(s.x * size.x, s.y * size.y, s.z * size.z) / 2;
            }
        }
    }

    /// <summary>
    /// Unity's Collision carries contacts, impulse, velocity and more, but this one holds only the
    /// other transform.
    /// </summary>
    public class Collision
    {
        public Transform transform;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        /// <summary>
        /// The direction is stored as given, so hit distances count in lengths of it, while Unity's
        /// Ray normalizes the direction.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    internal static class Physics
    {
        const float damping = 0.95f;   // velocity kept from one frame to the next
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // The enabled colliders of active objects in the scene.
        internal static Collider[] Colliders()
        {
            return Engine.Active()
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
        }

        internal static void Simulate()
        {
            foreach (GameObject g in Engine.Active())
                if (g.GetComponent<Rigidbody>() is Rigidbody body)
                {
                    g.transform.position += body.velocity * Time.deltaTime;
                    body.velocity *= damping;
                }

            Collider[] colliders = Colliders().OrderBy(c => c.id).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra != null || rb != null) && ra != rb && a.Overlaps(b))
                        now.Add((a, b));
                }

            foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)))
                Contact(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            // No OnTriggerExit and no Stay message is ever sent here, though Unity sends both.
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)))
                if (!a.isTrigger && !b.isTrigger && colliders.Contains(a) && colliders.Contains(b))
                    Contact(a, b, "OnCollisionExit");
            touching = now;
        }

        static void Contact(Collider a, Collider b, string message)
        {
            bool trigger = message == "OnTriggerEnter";
            Engine.SendAll(a.gameObject, message, trigger ? b : new Collision { transform = b.transform });
            Engine.SendAll(b.gameObject, message, trigger ? a : new Collision { transform = a.transform });
        }
    }
}
