// Stand-in for Unity's physics, without simulation: colliders and rigidbodies hold their values; each frame,
// trigger colliders that overlap another collider (with a Rigidbody on either object) send OnTriggerEnter
// and OnTriggerExit to both objects. Collisions are not simulated; raycasts hit nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] Vector3 m_Size = Vector3.one;
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(m_Center), Abs(Vector3.Scale(m_Size, transform.lossyScale))); } }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Abs(transform.lossyScale);
                float d = 2f * m_Radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
                return new Bounds(transform.TransformPoint(m_Center), new Vector3(d, d, d));
            }
        }
    }

    public class Rigidbody : Component
    {
        [SerializeField] float m_Mass = 1f;
        [SerializeField] bool m_UseGravity = true;
        [SerializeField] bool m_IsKinematic;
        bool sleeping;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get { return m_Mass; } set { m_Mass = value; } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        /// <summary>
        /// Velocity changes at once here, kinematic or not, and nothing moves; Unity applies the
        /// force in the next physics step and ignores it on a kinematic body.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / m_Mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / m_Mass; break;
                default: velocity += force; break;
            }
        }
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void Sleep()
        {
            sleeping = true;
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() { return sleeping; }
        // A force away from the explosion, falling off to none at its radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            // A radius of zero never gives full force here; Unity applies the full force at any
            // distance when the radius is zero.
            if (away.magnitude > explosionRadius) return;
            AddForce(away.normalized * explosionForce * (1f - away.magnitude / explosionRadius));
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }

    // Built by a test or a try and handed to OnCollisionEnter, as Unity would.
    public class Collision
    {
        public Collider collider { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public Vector3 relativeVelocity { get; set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, -1); }
        /// <summary>
        /// Only each collider's transform position is tested against the sphere here; Unity tests
        /// the collider's shape, so it also finds colliders whose centre lies outside the radius.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return new RaycastHit[0]; }

        static IEnumerable<Collider> Active()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled);
        }

        internal static void Clear() { touching.Clear(); }

        internal static void Step()
        {
            Collider[] colliders = Active().ToArray();
            var bounds = colliders.Select(c => c.bounds).ToArray();
            var bodies = colliders.Select(c => c.attachedRigidbody != null).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
                    if (!bodies[i] && !bodies[j]) continue;
                    // Overlap is judged by axis-aligned bounds here, and no OnTriggerStay is sent;
                    // Unity tests the collider shapes and sends OnTriggerStay on each physics step
                    // while they overlap.
                    if (bounds[i].Intersects(bounds[j])) now.Add((a, b));
                }
            foreach (var pair in now)
                if (!touching.Contains(pair)) Send(pair, "OnTriggerEnter");
            foreach (var pair in touching.ToArray())
                if (!now.Contains(pair) && pair.Item1 && pair.Item2) Send(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send((Collider, Collider) pair, string message)
        {
            Deliver(pair.Item1, pair.Item2, message);
            Deliver(pair.Item2, pair.Item1, message);
        }

        static void Deliver(Collider to, Collider other, string message)
        {
            if (!to || !other) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Messages.Send(c, message, other);
        }
    }
}
