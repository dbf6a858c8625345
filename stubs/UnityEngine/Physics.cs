// Stand-in for UnityEngine's colliders, Rigidbody (data only), Physics.RaycastAll against box, sphere and capsule colliders, and the
// trigger messages of the physics step (by overlap of the colliders' world boxes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Colliders here hold shape data for raycasts and trigger messages only; unlike Unity, no
    /// simulation runs, so objects never fall, collide or get pushed apart.
    /// </summary>
    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();

        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        // World-space axis-aligned box around the collider.
        public Bounds bounds
        {
            get
            {
                LocalBox(out var c, out var half);
                Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
                for (int i = 0; i < 8; i++)
                {
                    var p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z));
                    min = Vector3.Min(min, p); max = Vector3.Max(max, p);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        internal virtual void LocalBox(out Vector3 center, out Vector3 half) { center = Vector3.zero; half = Vector3.zero; }

        // Distance along the (unit) ray to where it enters the collider, or -1 when it misses or starts inside.
        internal virtual float Intersect(Vector3 origin, Vector3 dir) => -1f;

        internal static float MaxAbs(Vector3 v) => Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));
    }

    public sealed class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }

        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = m_Center; half = m_Size * 0.5f; }

        internal override float Intersect(Vector3 origin, Vector3 dir)
        {
            // Slab test in the collider's local space; the map is affine, so the ray parameter is the world distance.
            var o = transform.InverseTransformPoint(origin);
            var d = transform.InverseTransformPoint(origin + dir) - o;
            var min = m_Center - m_Size * 0.5f; var max = m_Center + m_Size * 0.5f;
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(di) < 1e-12f) { if (oi < lo || oi > hi) return -1f; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
                tNear = Math.Max(tNear, t1); tFar = Math.Min(tFar, t2);
                if (tNear > tFar) return -1f;
            }
            return tNear >= 0f ? tNear : -1f;
        }
    }

    public sealed class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }

        /// <summary>
        /// The box takes the radius on each local axis and scales it per axis, so with scale (2, 1,
        /// 1) and radius 0.5 the bounds' extents are (1, 0.5, 0.5), whereas Unity scales a sphere
        /// by its largest axis and gives (1, 1, 1).
        /// </summary>
        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = m_Center; half = Vector3.one * m_Radius; }

        internal override float Intersect(Vector3 origin, Vector3 dir) =>
            Physics.RaySphere(origin, dir, transform.TransformPoint(m_Center), m_Radius * MaxAbs(transform.lossyScale));
    }

    public sealed class CapsuleCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;
        [SerializeField] float m_Height = 2f;
        [SerializeField] int m_Direction = 1;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }
        public float height { get => m_Height; set => m_Height = value; }
        public int direction { get => m_Direction; set => m_Direction = value; }

        Vector3 Axis => m_Direction == 0 ? Vector3.right : m_Direction == 2 ? Vector3.forward : Vector3.up;

        internal override void LocalBox(out Vector3 c, out Vector3 half)
        {
            c = m_Center;
            // Likewise the radius is stretched per axis here, while Unity scales a capsule's
            // radius by the larger of its two cross-axis scales, so bounds under non-uniform scale
            // differ.
            half = Vector3.one * m_Radius + Axis * Math.Max(0f, m_Height * 0.5f - m_Radius);
        }

        internal override float Intersect(Vector3 origin, Vector3 dir)
        {
            var s = transform.lossyScale;
            float axisScale = m_Direction == 0 ? Math.Abs(s.x) : m_Direction == 2 ? Math.Abs(s.z) : Math.Abs(s.y);
            float r = m_Radius * (m_Direction == 0 ? Math.Max(Math.Abs(s.y), Math.Abs(s.z)) : m_Direction == 2 ? Math.Max(Math.Abs(s.x), Math.Abs(s.y)) : Math.Max(Math.Abs(s.x), Math.Abs(s.z)));
            float halfLine = Math.Max(0f, m_Height * axisScale * 0.5f - r);
            var c = transform.TransformPoint(m_Center);
            var axis = transform.TransformDirection(Axis).normalized;
            Vector3 a = c - axis * halfLine, b = c + axis * halfLine;
            if (Physics.DistanceToSegment(origin, a, b) <= r) return -1f;
            float best = float.PositiveInfinity;
            // The side: the ray against the infinite cylinder, kept where the hit lies between the caps.
            var dp = dir - axis * Vector3.Dot(dir, axis);
            var op = (origin - a) - axis * Vector3.Dot(origin - a, axis);
            float qa = Vector3.Dot(dp, dp), qb = 2f * Vector3.Dot(dp, op), qc = Vector3.Dot(op, op) - r * r;
            float disc = qb * qb - 4f * qa * qc;
            if (qa > 1e-12f && disc >= 0f)
            {
                float t = (-qb - (float)Math.Sqrt(disc)) / (2f * qa);
                float along = Vector3.Dot(origin + dir * t - a, axis);
                if (t >= 0f && along >= 0f && along <= 2f * halfLine) best = t;
            }
            foreach (var cap in new[] { a, b })
            {
                float t = Physics.RaySphere(origin, dir, cap, r);
                if (t >= 0f && t < best) best = t;
            }
            return float.IsPositiveInfinity(best) ? -1f : best;
        }
    }

    /// <summary>
    /// Only stores these values, which the trigger step uses to tell which colliders share a body;
    /// unlike Unity's Rigidbody, it applies no gravity, drag or motion.
    /// </summary>
    public sealed class Rigidbody : Component
    {
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyConstraints constraints;
    }

    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezePosition = FreezePositionX | FreezePositionY | FreezePositionZ,
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        /// <summary>
        /// Gives the collider's own transform, whereas Unity's RaycastHit.transform gives the
        /// attached Rigidbody's transform when there is one.
        /// </summary>
        public Transform transform => collider != null ? collider.transform : null;
        public float distance { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        const int IgnoreRaycastLayer = 2;

        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray.origin, ray.direction, float.PositiveInfinity);

        // Every enabled collider of an active object (triggers too, as in Unity 4) that the ray enters within distance;
        // a ray that starts inside a collider does not hit it.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            var hits = new List<RaycastHit>();
            var dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return hits.ToArray();
            foreach (var c in all())
            {
                if (!c.enabled || c.destroyed || c.gameObject.isAsset || !c.gameObject.activeInHierarchy || c.gameObject.layer == IgnoreRaycastLayer) continue;
                float t = c.Intersect(origin, dir);
                if (t >= 0f && t <= distance) hits.Add(new RaycastHit { collider = c, distance = t, point = origin + dir * t });
            }
            return hits.ToArray();
        }

        static Collider[] all() => Collider.all.ToArray();

        static HashSet<(Collider, Collider)> contacts = Pairs();

        // By reference: Object.Equals treats any two destroyed objects as equal.
        sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) x, (Collider, Collider) y) => ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);
            public int GetHashCode((Collider, Collider) p) =>
                System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Item1) * 31 + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Item2);
        }

        static HashSet<(Collider, Collider)> Pairs() => new HashSet<(Collider, Collider)>(new PairComparer());

        static bool Live(Collider c) => c.enabled && !c.destroyed && !c.gameObject.isAsset && c.gameObject.activeInHierarchy;

        static Rigidbody Body(Collider c)
        {
            for (var t = c.transform; t != null; t = t.parent)
            {
                var body = t.GetComponent<Rigidbody>();
                if (body != null) return body;
            }
            return null;
        }

        // The physics step's trigger contacts: two live colliders whose world boxes overlap, one of them a trigger and one
        // of them with a Rigidbody on its object or above (not the same one), get OnTriggerEnter(other) on the scripts of
        // both objects when the overlap begins and OnTriggerExit(other) when it ends. A pair whose collider is gone or
        // inactive is dropped without a message.
        internal static void StepTriggers()
        {
            // Contacts come from overlapping world boxes rather than the real shapes, so two
            // spheres whose boxes just meet at a corner already count, and no OnTriggerStay is
            // sent, unlike Unity, which tests the true shapes and sends OnTriggerStay every step
            // the overlap lasts.
            var cols = Array.FindAll(all(), Live);
            var now = Pairs();
            foreach (var a in cols)
            {
                var body = Body(a);
                if (body == null) continue;
                var ab = a.bounds;
                foreach (var b in cols)
                {
                    if (ReferenceEquals(a, b) || !(a.isTrigger || b.isTrigger) || ReferenceEquals(Body(b), body)) continue;
                    var bb = b.bounds;
                    if (ab.min.x > bb.max.x || bb.min.x > ab.max.x || ab.min.y > bb.max.y || bb.min.y > ab.max.y || ab.min.z > bb.max.z || bb.min.z > ab.max.z) continue;
                    if (!now.Contains((b, a))) now.Add((a, b));
                }
            }
            var before = contacts;
            contacts = now;
            foreach (var pair in now)
                if (!before.Contains(pair) && !before.Contains((pair.Item2, pair.Item1))) Contact(pair, "OnTriggerEnter");
            foreach (var pair in before)
                if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1)) && Live(pair.Item1) && Live(pair.Item2)) Contact(pair, "OnTriggerExit");
        }

        static void Contact((Collider, Collider) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.Item1, pair.Item2), (pair.Item2, pair.Item1) })
                if (!self.destroyed && !other.destroyed)
                    foreach (var c in self.gameObject.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed) EngineLoop.SendMessage(mb, message, other);
        }

        internal static void ResetTriggers() => contacts = Pairs();

        internal static float RaySphere(Vector3 origin, Vector3 dir, Vector3 center, float r)
        {
            var oc = origin - center;
            if (oc.sqrMagnitude <= r * r) return -1f;
            float b = Vector3.Dot(oc, dir), c = oc.sqrMagnitude - r * r, disc = b * b - c;
            if (disc < 0f) return -1f;
            float t = -b - (float)Math.Sqrt(disc);
            return t >= 0f ? t : -1f;
        }

        internal static float DistanceToSegment(Vector3 p, Vector3 a, Vector3 b)
        {
            var ab = b - a;
            float len = ab.sqrMagnitude;
            float t = len > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / len) : 0f;
            return (p - (a + ab * t)).magnitude;
        }
    }
}
