// Stand-in for the Unity engine (UnityEngine): colliders, rigidbodies, trigger messages and physics queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
    }

    public abstract class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        /// <summary>The body on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }
        public abstract Bounds bounds { get; }

        // The world shape, its nearest point to p (p itself when inside) and a ray's entry into it.
        internal abstract Physics.Shape Shape();
        internal abstract Vector3 Nearest(Vector3 p);
        internal abstract bool RayEnter(Vector3 origin, Vector3 dir, out float t, out Vector3 normal);
    }

    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }

        Vector3 WorldCenter => transform.TransformPoint(m_Center);
        float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return m_Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }

        public override Bounds bounds { get { float r = WorldRadius; return new Bounds(WorldCenter, Vector3.one * (2f * r)); } }

        internal override Physics.Shape Shape() => Physics.Shape.Sphere(WorldCenter, WorldRadius);

        internal override Vector3 Nearest(Vector3 p)
        {
            Vector3 c = WorldCenter, d = p - c;
            float r = WorldRadius;
            return d.sqrMagnitude <= r * r ? p : c + d.normalized * r;
        }

        internal override bool RayEnter(Vector3 o, Vector3 dir, out float t, out Vector3 normal)
        {
            Vector3 c = WorldCenter, m = o - c;
            float r = WorldRadius, b = Vector3.Dot(m, dir), cc = m.sqrMagnitude - r * r;
            t = 0f; normal = Vector3.zero;
            if (cc <= 0f) return false;
            float disc = b * b - cc;
            if (b > 0f || disc < 0f) return false;
            t = -b - (float)Math.Sqrt(disc);
            normal = (o + dir * t - c).normalized;
            return true;
        }
    }

    // Treated as an axis-aligned world box of size * lossyScale around the transformed center.
    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(m_Size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(m_Center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal override Physics.Shape Shape() { Bounds b = bounds; return Physics.Shape.Box(b.center, b.extents, Quaternion.identity); }

        internal override Vector3 Nearest(Vector3 p)
        {
            Bounds b = bounds;
            Vector3 lo = b.min, hi = b.max;
            return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
        }

        internal override bool RayEnter(Vector3 o, Vector3 dir, out float t, out Vector3 normal)
        {
            Bounds b = bounds;
            normal = Vector3.zero; t = 0f;
            if (b.Contains(o) || !Physics.Slab(o, dir, b, out t, out _, out int axis)) return false;
            Vector3 unit = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
            normal = Vector3.Dot(dir, unit) > 0f ? -unit : unit;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        [SerializeField] bool m_UseGravity = true;
        [SerializeField] bool m_IsKinematic;
        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_MaxAngularVelocity = 7f;
        Vector3 _velocity, _angularVelocity;

        public Vector3 velocity { get => _velocity; set => _velocity = value; }
        public Vector3 angularVelocity { get => _angularVelocity; set { _angularVelocity = value; ClampSpin(); } }
        public bool useGravity { get => m_UseGravity; set => m_UseGravity = value; }
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        public float maxAngularVelocity { get => m_MaxAngularVelocity; set { m_MaxAngularVelocity = value; ClampSpin(); } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // The velocity changes at once here, while Unity queues the force and only shows it in
            // velocity after the next physics step.
            if (!m_IsKinematic) _velocity += Change(force, mode);
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (m_IsKinematic) return;
            // Change scales the torque by mass alone, not by the inverse inertia tensor as Unity
            // does, so here the spin a torque gives does not depend on the body's shape or size.
            _angularVelocity += Change(transform.rotation * torque, mode);
            ClampSpin();
        }

        Vector3 Change(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return f / m_Mass;
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                case ForceMode.VelocityChange: return f;
                default: return f * Time.fixedDeltaTime / m_Mass;
            }
        }

        void ClampSpin()
        {
            if (_angularVelocity.sqrMagnitude > m_MaxAngularVelocity * m_MaxAngularVelocity)
                _angularVelocity = _angularVelocity.normalized * m_MaxAngularVelocity;
        }

        /// <summary>
        /// Step only adds gravity and integrates velocity and spin. There is no drag, no angular
        /// drag and no collision response, so bodies pass through solid colliders, unlike in Unity.
        /// </summary>
        internal void Step(float dt)
        {
            if (m_IsKinematic) return;
            if (m_UseGravity) _velocity += Physics.gravity * dt;
            transform.position += _velocity * dt;
            float w = _angularVelocity.magnitude;
            if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, _angularVelocity) * transform.rotation;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) =>
            ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        // ---- queries ----

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return false;
            bool found = false;
            foreach (Collider c in Live(layerMask))
            {
                if (!c.RayEnter(origin, dir, out float t, out Vector3 n) || t > maxDistance || (found && t >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = c };
                found = true;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var s = Shape.Sphere(position, radius);
            var list = new List<Collider>();
            foreach (Collider c in Live(layerMask)) if (Overlaps(c, s)) list.Add(c);
            return list.ToArray();
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Cast(Shape.Sphere(origin, radius), direction, out hitInfo, maxDistance, layerMask);

        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Cast(Shape.Capsule(point1, point2, radius), direction, out hitInfo, maxDistance, layerMask);

        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Cast(Shape.Box(center, halfExtents, orientation), direction, out hitInfo, maxDistance, layerMask);

        // ---- the host's calls ----

        // One fixed step: bodies move, then OnTriggerEnter for the pairs that start to overlap.
        internal static void HostStep(float dt)
        {
            foreach (Rigidbody b in Engine.FindAll<Rigidbody>())
                if (b && b.gameObject.activeInHierarchy) b.Step(dt);

            var live = new List<Collider>(Live(AllLayers));
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // A trigger pair is reported here even when neither object has a Rigidbody.
                    // Unity sends trigger messages only when at least one of the two has one.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    Rigidbody ra = a.attachedRigidbody;
                    if (ra && ra == b.attachedRigidbody) continue;
                    if (!Overlaps(b, a.Shape())) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(key);
                    if (!overlapping.Contains(key)) entered.Add((a, b));
                }
            overlapping = now;

            // Only OnTriggerEnter is sent. Unity also sends OnTriggerStay and OnTriggerExit for
            // triggers, and OnCollision messages for pairs where neither collider is a trigger.
            foreach (var (a, b) in entered)
            {
                if (a && b && a.gameObject.activeInHierarchy) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                if (a && b && b.gameObject.activeInHierarchy) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void HostReset()
        {
            ignored.Clear();
            overlapping = new HashSet<(Collider, Collider)>();
            gravity = new Vector3(0f, -9.81f, 0f);
        }

        // ---- shapes ----

        // A query or collider shape: a segment a..b swept by radius r (sphere when a == b), or an oriented box.
        internal struct Shape
        {
            public bool box;
            public Vector3 a, b, c, e;
            public float r;
            public Quaternion q;

            public static Shape Sphere(Vector3 c, float r) => new Shape { a = c, b = c, r = r, c = c };
            public static Shape Capsule(Vector3 p1, Vector3 p2, float r) => new Shape { a = p1, b = p2, r = r, c = (p1 + p2) * 0.5f };
            public static Shape Box(Vector3 c, Vector3 e, Quaternion q) => new Shape { box = true, c = c, e = e, q = q };

            public Shape Moved(Vector3 d) { Shape s = this; s.a += d; s.b += d; s.c += d; return s; }

            public float Thickness => box ? 2f * Mathf.Min(e.x, Mathf.Min(e.y, e.z)) : 2f * r;

            public Vector3 Extents
            {
                get
                {
                    if (!box) return new Vector3(Math.Abs(a.x - b.x) * 0.5f + r, Math.Abs(a.y - b.y) * 0.5f + r, Math.Abs(a.z - b.z) * 0.5f + r);
                    Vector3 x = q * new Vector3(e.x, 0f, 0f), y = q * new Vector3(0f, e.y, 0f), z = q * new Vector3(0f, 0f, e.z);
                    return new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
                }
            }

            // The nearest point of the box to p (p itself when inside).
            public Vector3 BoxNearest(Vector3 p)
            {
                Vector3 l = Quaternion.Inverse(q) * (p - c);
                l = new Vector3(Mathf.Clamp(l.x, -e.x, e.x), Mathf.Clamp(l.y, -e.y, e.y), Mathf.Clamp(l.z, -e.z, e.z));
                return c + q * l;
            }
        }

        static IEnumerable<Collider> Live(int layerMask)
        {
            foreach (Collider c in Engine.FindAll<Collider>())
                if (c && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
                    yield return c;
        }

        // The point of segment a..b nearest to the collider (distance to a convex shape is convex along a segment).
        static Vector3 SegmentNearest(Collider c, Vector3 a, Vector3 b)
        {
            float lo = 0f, hi = 1f;
            if ((b - a).sqrMagnitude > 1e-12f)
                for (int i = 0; i < 40; i++)
                {
                    float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                    Vector3 p1 = a + (b - a) * m1, p2 = a + (b - a) * m2;
                    if ((p1 - c.Nearest(p1)).sqrMagnitude <= (p2 - c.Nearest(p2)).sqrMagnitude) hi = m2; else lo = m1;
                }
            return a + (b - a) * ((lo + hi) * 0.5f);
        }

        static bool Overlaps(Collider c, Shape s)
        {
            if (!s.box)
            {
                Vector3 p = SegmentNearest(c, s.a, s.b);
                return (p - c.Nearest(p)).sqrMagnitude < s.r * s.r;
            }
            if (c is SphereCollider)
            {
                Shape sphere = c.Shape();
                return (s.BoxNearest(sphere.c) - sphere.c).sqrMagnitude < sphere.r * sphere.r;
            }
            return BoxesOverlap(s, c.Shape());
        }

        // Separating axis test of two oriented boxes.
        static bool BoxesOverlap(Shape p, Shape o)
        {
            Vector3[] ax = { p.q * Vector3.right, p.q * Vector3.up, p.q * Vector3.forward };
            Vector3[] bx = { o.q * Vector3.right, o.q * Vector3.up, o.q * Vector3.forward };
            float[] ae = { p.e.x, p.e.y, p.e.z }, be = { o.e.x, o.e.y, o.e.z };
            Vector3 d = o.c - p.c;
            var axes = new List<Vector3>(ax);
            axes.AddRange(bx);
            foreach (Vector3 u in ax) foreach (Vector3 v in bx) axes.Add(Vector3.Cross(u, v));
            foreach (Vector3 l in axes)
            {
                if (l.sqrMagnitude < 1e-10f) continue;
                float ra = 0f, rb = 0f;
                for (int i = 0; i < 3; i++) { ra += ae[i] * Math.Abs(Vector3.Dot(ax[i], l)); rb += be[i] * Math.Abs(Vector3.Dot(bx[i], l)); }
                if (Math.Abs(Vector3.Dot(d, l)) >= ra + rb) return false;
            }
            return true;
        }

        // Where a ray enters and leaves a box; axis is the entry face's axis.
        internal static bool Slab(Vector3 o, Vector3 dir, Bounds b, out float tIn, out float tOut, out int axis)
        {
            float[] os = { o.x, o.y, o.z }, ds = { dir.x, dir.y, dir.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            tIn = float.NegativeInfinity; tOut = float.PositiveInfinity; axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-12f) { if (os[i] < lo[i] || os[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tIn) { tIn = t1; axis = i; }
                if (t2 < tOut) tOut = t2;
            }
            return tIn <= tOut && tOut >= 0f;
        }

        // Sweeps the shape and returns the nearest collider it meets; colliders it overlaps at the start are not hit (as in Unity).
        static bool Cast(Shape s, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return false;
            bool found = false;
            foreach (Collider c in Live(layerMask))
            {
                if (Overlaps(c, s)) continue;
                Bounds cb = c.bounds, reach = new Bounds(cb.center, cb.size + s.Extents * 2f);
                if (!Slab(s.c, dir, reach, out float t0, out float t1, out _)) continue;
                t0 = Math.Max(t0, 0f);
                t1 = Math.Min(t1, maxDistance);
                if (t0 > t1 || (found && t0 >= hitInfo.distance)) continue;

                Vector3 cs = cb.size;
                float step = Math.Max(0.25f * (s.Thickness + Math.Min(cs.x, Math.Min(cs.y, cs.z))), 1e-3f);
                step = Math.Max(step, (t1 - t0) / 10000f);
                float lo = t0, hi = -1f;
                for (int k = 0; ; k++)
                {
                    float tt = Math.Min(t0 + k * step, t1);
                    if (Overlaps(c, s.Moved(dir * tt))) { hi = tt; break; }
                    lo = tt;
                    if (tt >= t1) break;
                }
                if (hi < 0f) continue;
                for (int i = 0; i < 30; i++)
                {
                    float m = (lo + hi) * 0.5f;
                    if (Overlaps(c, s.Moved(dir * m))) hi = m; else lo = m;
                }
                if (found && lo >= hitInfo.distance) continue;

                Shape at = s.Moved(dir * lo);
                Vector3 core = at.box ? at.BoxNearest(c.Nearest(at.c)) : SegmentNearest(c, at.a, at.b);
                Vector3 point = c.Nearest(core), normal = (core - point).normalized;
                if (normal.sqrMagnitude == 0f) normal = -dir;
                hitInfo = new RaycastHit { point = point, normal = normal, distance = lo, collider = c };
                found = true;
            }
            return found;
        }
    }
}
