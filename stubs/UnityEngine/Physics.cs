// Stand-in for UnityEngine's physics (Rigidbody, colliders, CharacterController, Physics queries): plain integration, bodies resting on static colliders, overlap messages; no other collision response.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Rigidbody : Component
    {
        public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
        public bool useGravity = true, isKinematic;
        Vector3 v, w, accel, dv, angAccel, dw;
        bool asleep;

        public Vector3 velocity { get { return v; } set { v = value; asleep = false; } }
        public Vector3 angularVelocity { get { return w; } set { w = value; asleep = false; } }
        /// <summary>
        /// Unity's Rigidbody.position can also be set. This stub gives only a getter that reads the
        /// transform.
        /// </summary>
        public Vector3 position { get { return transform.position; } }

        void Add(ref Vector3 a, ref Vector3 d, Vector3 f, ForceMode mode)
        {
            asleep = false;
            float m = Math.Max(mass, 1e-7f);
            if (mode == ForceMode.Force) a += f / m;
            else if (mode == ForceMode.Acceleration) a += f;
            else if (mode == ForceMode.Impulse) d += f / m;
            else d += f;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Add(ref accel, ref dv, force, mode); }
        /// <summary>
        /// Torque goes through the same Add as force, so Force and Impulse divide it by mass alone.
        /// Unity divides by the body's inertia tensor instead.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Add(ref angAccel, ref dw, torque, mode); }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - transform.position, force), mode);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            Vector3 p = transform.position;
            float dist = (p - explosionPosition).magnitude;
            if (explosionRadius > 0 && dist > explosionRadius) return;
            float k = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
            Vector3 dir = (p - (explosionPosition - new Vector3(0, upwardsModifier, 0))).normalized;
            AddForce(dir * (explosionForce * k), mode);
        }

        public void Sleep()
        {
            asleep = true;
            v = w = accel = dv = angAccel = dw = Vector3.zero;
        }

        internal void Step(float dt)
        {
            if (isKinematic || asleep) { accel = dv = angAccel = dw = Vector3.zero; return; }
            if (useGravity) accel += Physics.gravity;
            v = (v + accel * dt + dv) * Math.Max(0f, 1 - drag * dt);
            w = (w + angAccel * dt + dw) * Math.Max(0f, 1 - angularDrag * dt);
            accel = dv = angAccel = dw = Vector3.zero;
            float wm = w.magnitude;
            if (wm > maxAngularVelocity && wm > 0) { w = w * (Math.Max(0f, maxAngularVelocity) / wm); wm = w.magnitude; }
            transform.position += v * dt;
            if (wm > 0) transform.rotation = Quaternion.AngleAxis(wm * dt * Mathf.Rad2Deg, w / wm) * transform.rotation;
        }
    }

    internal struct PhysShape
    {
        public bool sphere;
        public Vector3 c, min, max;
        public float r;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        public Bounds bounds { get { PhysShape s = GetShape(); return new Bounds((s.min + s.max) * 0.5f, s.max - s.min); } }

        public Vector3 ClosestPointOnBounds(Vector3 position) { PhysShape s = GetShape(); return Physics.Clamp(position, s.min, s.max); }

        internal virtual PhysShape GetShape() { return Physics.Box(transform.TransformPoint(center), Vector3.zero); }

        internal static Vector3 AbsScale(Transform t) { Vector3 s = t.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override PhysShape GetShape()
        {
            Vector3 s = AbsScale(transform);
            return Physics.Sphere(transform.TransformPoint(center), radius * Math.Max(s.x, Math.Max(s.y, s.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override PhysShape GetShape()
        {
            Vector3 s = AbsScale(transform);
            return Physics.Box(transform.TransformPoint(center), new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) * 0.5f);
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2;
        public bool isGrounded;
        public Vector3 velocity;

        internal override PhysShape GetShape()
        {
            Vector3 s = AbsScale(transform);
            float r = radius * Math.Max(s.x, s.z), h = Math.Max(height * s.y, 2 * r);
            // The controller is treated as an axis-aligned box with half-extents (r, h/2, r).
            // Unity uses a capsule.
            return Physics.Box(transform.TransformPoint(center), new Vector3(r, h * 0.5f, r));
        }

        /// <summary>
        /// Move adds the whole motion first and corrects afterwards. Each overlapped collider whose
        /// top lies below the controller's centre lifts the controller onto it. Side and above
        /// contacts only set flags and report hits, so walls do not stop or slide the controller as
        /// Unity's CharacterController does.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            if (Time.deltaTime > 0) velocity = motion / Time.deltaTime;
            isGrounded = false;
            CollisionFlags flags = CollisionFlags.None;
            Rigidbody mine = attachedRigidbody;
            List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || c.isTrigger || c == this || Physics.Ignored(this, c)) continue;
                bool own = false;
                for (Transform t = c.transform; t != null && !own; t = t.parent) own = t == transform;
                Rigidbody rb = c.attachedRigidbody;
                if (own || (rb != null && rb == mine)) continue;
                PhysShape me = GetShape(), o = c.GetShape();
                if (!Physics.Overlap(me, o)) continue;
                Vector3 point, normal;
                if (o.max.y <= me.c.y)
                {
                    transform.position += new Vector3(0, o.max.y - me.min.y, 0);
                    isGrounded = true;
                    flags |= CollisionFlags.Below;
                    point = new Vector3(me.c.x, o.max.y, me.c.z);
                    normal = new Vector3(0, 1, 0);
                }
                else if (o.min.y >= me.c.y)
                {
                    flags |= CollisionFlags.Above;
                    point = new Vector3(me.c.x, o.min.y, me.c.z);
                    normal = new Vector3(0, -1, 0);
                }
                else
                {
                    flags |= CollisionFlags.Sides;
                    point = o.sphere ? o.c + (me.c - o.c).normalized * o.r : Physics.Clamp(me.c, o.min, o.max);
                    normal = new Vector3(me.c.x - point.x, 0, me.c.z - point.z).normalized;
                }
                hits.Add(new ControllerColliderHit { collider = c, gameObject = c.gameObject, transform = c.transform, point = point, normal = normal, moveDirection = motion.normalized });
            }
            foreach (ControllerColliderHit h in hits)
                if (this != null && gameObject.activeInHierarchy) gameObject.SendMessage("OnControllerColliderHit", h, SendMessageOptions.DontRequireReceiver);
            return flags;
        }
    }

    public class Collider2D : Behaviour { }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
        public Transform transform;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public GameObject gameObject;
        public Transform transform;
        public Vector3 point, normal, moveDirection;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    internal readonly struct PhysPair : IEquatable<PhysPair>
    {
        public readonly Collider a, b;
        public PhysPair(Collider a, Collider b) { this.a = a; this.b = b; }
        public bool Equals(PhysPair o) { return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a)); }
        public override bool Equals(object o) { return o is PhysPair && Equals((PhysPair)o); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static Dictionary<PhysPair, bool> touching = new Dictionary<PhysPair, bool>();
        static readonly HashSet<PhysPair> ignored = new HashSet<PhysPair>();

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore) ignored.Add(new PhysPair(collider1, collider2));
            else { ignored.Remove(new PhysPair(collider1, collider2)); touching.Remove(new PhysPair(collider1, collider2)); }
        }

        internal static bool Ignored(Collider a, Collider b) { return ignored.Count > 0 && ignored.Contains(new PhysPair(a, b)); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float len = direction.magnitude;
            if (len <= 0) return false;
            Vector3 d = direction / len;
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                float t; Vector3 n;
                if (Cast(c.GetShape(), origin, d, out t, out n) && t <= maxDistance && (!found || t < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t, normal = n };
                }
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> list = new List<Collider>();
            PhysShape q = Sphere(position, radius);
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && Overlap(q, c.GetShape())) list.Add(c);
            return list.ToArray();
        }

        public static void Simulate(float dt)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Step(dt);
            List<Collider> cols = new List<Collider>();
            List<PhysShape> shapes = new List<PhysShape>();
            List<Rigidbody> rbs = new List<Rigidbody>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled) { cols.Add(c); shapes.Add(c.GetShape()); rbs.Add(c.attachedRigidbody); }
            Dictionary<PhysPair, bool> now = new Dictionary<PhysPair, bool>();
            List<(PhysPair p, bool trig, string phase)> ev = new List<(PhysPair, bool, string)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = rbs[i], rb = rbs[j];
                    if (a.gameObject == b.gameObject || (ra != null && ra == rb)) continue;
                    bool trig = a.isTrigger || b.isTrigger;
                    if (trig ? ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)
                             : (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    if (Ignored(a, b) || !Overlap(shapes[i], shapes[j])) continue;
                    if (!trig && (ra == null) != (rb == null)) Rest(ra ?? rb, ra == null ? shapes[i] : shapes[j], ra == null ? shapes[j] : shapes[i]);
                    PhysPair p = new PhysPair(a, b);
                    now[p] = trig;
                    bool was;
                    // In this stub, a continuing contact gives a Stay event only for triggers.
                    // Unity also sends OnCollisionStay on every physics step while a collision
                    // lasts.
                    if (touching.TryGetValue(p, out was) && was == trig) { if (trig) ev.Add((p, true, "Stay")); }
                    else
                    {
                        if (touching.ContainsKey(p)) ev.Add((p, was, "Exit"));
                        ev.Add((p, trig, "Enter"));
                    }
                }
            foreach (KeyValuePair<PhysPair, bool> kv in touching)
                if (!now.ContainsKey(kv.Key)) ev.Add((kv.Key, kv.Value, "Exit"));
            touching = now;
            foreach (var e in ev)
            {
                Send(e.p.a, e.p.b, e.trig, e.phase);
                Send(e.p.b, e.p.a, e.trig, e.phase);
            }
        }

        // A body sunk into the top of a static collider (the ground) is lifted onto it, as Unity's contacts would hold it.
        static void Rest(Rigidbody body, PhysShape g, PhysShape s)
        {
            float up = g.max.y - s.min.y;
            if (body.isKinematic || s.c.y <= g.c.y || up <= 0 || up > Math.Min(Math.Min(s.max.x - g.min.x, g.max.x - s.min.x), Math.Min(s.max.z - g.min.z, g.max.z - s.min.z))) return;
            body.transform.position += new Vector3(0, up, 0);
            Vector3 v = body.velocity;
            if (v.y < 0) body.velocity = new Vector3(v.x, 0, v.z);
        }

        static void Send(Collider to, Collider other, bool trig, string phase)
        {
            if (to == null) return;
            object arg = other;
            if (!trig)
            {
                bool alive = other != null;
                Rigidbody orb = alive ? other.attachedRigidbody : null, mrb = to.attachedRigidbody;
                arg = new Collision
                {
                    collider = other,
                    gameObject = alive ? other.gameObject : null,
                    transform = alive ? other.transform : null,
                    rigidbody = orb,
                    relativeVelocity = (mrb != null ? mrb.velocity : Vector3.zero) - (orb != null ? orb.velocity : Vector3.zero)
                };
            }
            string name = (trig ? "OnTrigger" : "OnCollision") + phase;
            GameObject go = to.gameObject;
            if (go != null && go.activeInHierarchy) go.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = to.attachedRigidbody;
            if (body != null && body.gameObject != go && body.gameObject.activeInHierarchy)
                body.gameObject.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
        }

        public static void ResetState()
        {
            touching.Clear();
            ignored.Clear();
            gravity = new Vector3(0, -9.81f, 0);
        }

        internal static PhysShape Sphere(Vector3 c, float r)
        {
            Vector3 e = new Vector3(r, r, r);
            return new PhysShape { sphere = true, c = c, r = r, min = c - e, max = c + e };
        }

        internal static PhysShape Box(Vector3 c, Vector3 half) { return new PhysShape { c = c, min = c - half, max = c + half }; }

        internal static Vector3 Clamp(Vector3 v, Vector3 lo, Vector3 hi)
        {
            return new Vector3(Math.Min(Math.Max(v.x, lo.x), hi.x), Math.Min(Math.Max(v.y, lo.y), hi.y), Math.Min(Math.Max(v.z, lo.z), hi.z));
        }

        internal static bool Overlap(PhysShape a, PhysShape b)
        {
            if (a.sphere && b.sphere) { Vector3 d = a.c - b.c; return Vector3.Dot(d, d) <= (a.r + b.r) * (a.r + b.r); }
            if (a.sphere || b.sphere)
            {
                PhysShape s = a.sphere ? a : b, x = a.sphere ? b : a;
                Vector3 d = Clamp(s.c, x.min, x.max) - s.c;
                return Vector3.Dot(d, d) <= s.r * s.r;
            }
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y
                && a.min.z <= b.max.z && b.min.z <= a.max.z;
        }

        static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        static bool Cast(PhysShape s, Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            t = 0; n = Vector3.zero;
            if (s.sphere)
            {
                Vector3 m = o - s.c;
                float b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - s.r * s.r;
                if (c < 0 || (c > 0 && b > 0) || b * b - c < 0) return false;
                t = -b - (float)Math.Sqrt(b * b - c);
                n = (o + d * t - s.c).normalized;
                return true;
            }
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = At(o, i), di = At(d, i), lo = At(s.min, i), hi = At(s.max, i);
                if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return false; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0) return false;
            t = tmin;
            float sg = At(d, axis) > 0 ? -1 : 1;
            n = new Vector3(axis == 0 ? sg : 0, axis == 1 ? sg : 0, axis == 2 ? sg : 0);
            return true;
        }
    }
}
