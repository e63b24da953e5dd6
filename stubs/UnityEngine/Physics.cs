// A stand-in for the Unity engine: colliders as simple shapes around their object's position,
// overlap and ray queries, rigidbodies and the navigation agent. Contacts are not simulated: the
// host delivers OnTriggerEnter, OnTriggerExit, OnCollisionEnter and OnParticleCollision with SendMessage.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;

        internal abstract Vector3 ClosestPoint(Vector3 point);

        // The distance along the ray where it enters the shape, or false when it misses or starts inside.
        internal abstract bool Enter(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal);
    }

    // An axis-aligned box of size around its object's position.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 c = transform.position, h = size / 2;
            return new Vector3(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y), Mathf.Clamp(point.z, c.z - h.z, c.z + h.z));
        }

        internal override bool Enter(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            Vector3 min = transform.position - size / 2, max = transform.position + size / 2;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = 0;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            if (near > far || near < 0) return false;
            float[] n = new float[3];
            n[axis] = d[axis] > 0 ? -1 : 1;
            normal = new Vector3(n[0], n[1], n[2]);
            return true;
        }
    }

    // A sphere of radius around its object's position.
    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 offset = point - transform.position;
            return offset.magnitude <= radius ? point : transform.position + offset.normalized * radius;
        }

        internal override bool Enter(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            Vector3 m = origin - transform.position;
            float b = Vector3.Dot(m, direction), c = Vector3.Dot(m, m) - radius * radius;
            float discriminant = b * b - c;
            distance = -b - (float)Math.Sqrt(Math.Max(0, discriminant));
            normal = (origin + direction * distance - transform.position).normalized;
            return c > 0 && discriminant >= 0 && distance >= 0;
        }
    }

    public enum ForceMode { Impulse = 1 }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        /// <summary>
        /// mode is ignored and every force is applied as an impulse: force (0,0,10) on mass 2 adds
        /// 5 to velocity.z.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;

        /// <summary>
        /// No gravity or drag is applied, unlike Unity's default Rigidbody; the position just
        /// advances by velocity times the scaled frame time.
        /// </summary>
        internal override void Tick(float deltaTime, float unscaledDeltaTime) => transform.position += velocity * deltaTime;
    }

    public class Collision { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public static class Physics
    {
        static Collider[] Colliders(int layerMask) => Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) =>
            Colliders(layerMask).Where(c => Vector3.Distance(c.ClosestPoint(position), position) <= radius).ToArray();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Cast(origin, direction, Mathf.Infinity, out hitInfo);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Cast(start, end - start, Vector3.Distance(start, end), out hitInfo);

        // The nearest collider on the ray within maxDistance.
        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            float nearest = maxDistance;
            // All layers are tested, including Ignore Raycast, which Unity's default raycast mask
            // leaves out.
            foreach (Collider collider in Colliders(-1))
            {
                if (collider.Enter(origin, direction, out float distance, out Vector3 normal) && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { collider = collider, point = origin + direction * distance, normal = normal };
                }
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.AI
{
    // Moves its object straight towards the destination at its speed each frame.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Success is always reported, with no check that the target can be reached.
            return true;
        }

        internal override void Tick(float deltaTime, float unscaledDeltaTime)
        {
            if (enabled && destination.HasValue)
                transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * deltaTime);
        }
    }
}
