// Stand-in for the Unity engine (Unity is not on these machines): plain 2D physics. Colliders are
// axis-aligned boxes; dynamic bodies fall under gravity and come to rest on what they land on (no
// rotation, no bounce); overlapping pairs with a Rigidbody2D get trigger or collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public float mass = 1;
        public bool simulated = true;
        public RigidbodyConstraints2D constraints;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime;
        }
        public void MovePosition(Vector2 p) => position = p;
        public void Sleep() => velocity = Vector2.zero;
        /// <summary>
        /// Bodies never sleep in this stub, so WakeUp does nothing.
        /// </summary>
        public void WakeUp() { }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal abstract Vector2 LocalSize { get; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                var size = new Vector2(Math.Abs(LocalSize.x * s.x), Math.Abs(LocalSize.y * s.y));
                return new Bounds(transform.TransformPoint(offset), size);
            }
        }
        public bool OverlapPoint(Vector2 p) => bounds.Contains(p);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// A circle is handled as the square around it, so points near the corners outside the
        /// circle still count for overlaps, rays and contacts, unlike Unity.
        /// </summary>
        internal override Vector2 LocalSize => new Vector2(radius * 2, radius * 2);
    }

    /// <summary>Treated as a box of the given size.</summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize => size;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
        public Rigidbody2D rigidbody => collider?.attachedRigidbody;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static List<Collider2D> All() =>
            Runtime.Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>The one drawn on top: lowest z, then the newest.</summary>
        internal static Collider2D Topmost(IEnumerable<Collider2D> cs) =>
            cs.Select((c, i) => (c, i)).OrderBy(p => p.c.transform.position.z).ThenByDescending(p => p.i).Select(p => p.c).FirstOrDefault();

        static bool Touch(Bounds a, Bounds b) =>
            a.min.x <= b.max.x + 1e-4f && a.max.x >= b.min.x - 1e-4f && a.min.y <= b.max.y + 1e-4f && a.max.y >= b.min.y - 1e-4f;

        internal static void Step(float dt)
        {
            var all = All();
            if (dt > 0)
            {
                var bodies = all.Select(c => c.attachedRigidbody).Where(r => r != null && r.simulated && r.bodyType != RigidbodyType2D.Static)
                    .Distinct().OrderBy(r => r.transform.position.y).ToList();
                foreach (var rb in bodies) Move(rb, dt, all);
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            var info = all.Select(c => (c, b: c.bounds, rb: c.attachedRigidbody)).ToList();
            for (int i = 0; i < info.Count; i++)
                for (int j = i + 1; j < info.Count; j++)
                {
                    var (a, ba, ra) = info[i];
                    var (b, bb, rb) = info[j];
                    if (ra == null && rb == null || ra != null && ra == rb) continue;
                    if (Touch(ba, bb)) now.Add((a, b));
                }
            foreach (var p in now.Where(p => !_contacts.Contains(p)).ToList()) Contact(p.Item1, p.Item2, true);
            foreach (var p in _contacts.Where(p => !now.Contains(p)).ToList()) Contact(p.Item1, p.Item2, false);
            _contacts = now;
        }

        static void Move(Rigidbody2D rb, float dt, List<Collider2D> all)
        {
            if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += gravity * rb.gravityScale * dt;
            if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) rb.velocity = new Vector2(0, rb.velocity.y);
            if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) rb.velocity = new Vector2(rb.velocity.x, 0);
            if (rb.velocity == Vector2.zero) return;
            var own = all.Where(c => c.attachedRigidbody == rb && !c.isTrigger).ToList();
            float oldBottom = own.Count > 0 ? own.Min(c => c.bounds.min.y) : 0;
            rb.transform.position += (Vector3)(rb.velocity * dt);
            if (rb.bodyType != RigidbodyType2D.Dynamic || rb.velocity.y > 0 || own.Count == 0) return;
            float top = float.NegativeInfinity;
            foreach (var o in all)
            {
                if (o.isTrigger || o.attachedRigidbody == rb || !o.enabled) continue;
                Bounds ob = o.bounds;
                if (ob.max.y > oldBottom + 1e-3f) continue;
                if (own.Any(c => c.bounds.Intersects(ob))) top = Math.Max(top, ob.max.y);
            }
            if (float.IsNegativeInfinity(top)) return;
            float bottom = own.Min(c => c.bounds.min.y);
            rb.transform.position += new Vector3(0, top - bottom, 0);
            rb.velocity = Vector2.zero;
        }

        static void Contact(Collider2D a, Collider2D b, bool enter)
        {
            if (a.destroyed || b.destroyed) return;
            if (a.isTrigger || b.isTrigger)
            {
                string m = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                Deliver(a, m, b);
                Deliver(b, m, a);
            }
            else if (enter)
            {
                // Solid contacts are reported only on entry: no OnCollisionExit2D is sent, and
                // neither kind of contact gets the Stay messages that Unity also sends.
                Vector2 va = a.attachedRigidbody?.velocity ?? Vector2.zero, vb = b.attachedRigidbody?.velocity ?? Vector2.zero;
                Deliver(a, "OnCollisionEnter2D", new Collision2D { collider = b, otherCollider = a, relativeVelocity = vb - va });
                Deliver(b, "OnCollisionEnter2D", new Collision2D { collider = a, otherCollider = b, relativeVelocity = va - vb });
            }
        }

        static void Deliver(Collider2D to, string message, object arg)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            Runtime.Send(to.gameObject, message, arg, false);
            var rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject && !rb.destroyed) Runtime.Send(rb.gameObject, message, arg, false);
        }

        /// <summary>The nearest collider along the ray (a zero direction asks what holds the point).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            var hit = new RaycastHit2D();
            float best = float.PositiveInfinity;
            Vector2 d = direction.normalized;
            foreach (var c in All())
            {
                Bounds b = c.bounds;
                float t;
                if (b.Contains(origin)) t = 0;
                else if (d == Vector2.zero) continue;
                else if (!Slab(origin, d, b, out t)) continue;
                if (t <= distance && t < best) { best = t; hit = new RaycastHit2D { collider = c, distance = t, point = origin + d * t }; }
            }
            return hit;
        }

        static bool Slab(Vector2 o, Vector2 d, Bounds b, out float t)
        {
            float tMin = 0, tMax = float.PositiveInfinity;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = b.min[i], hi = b.max[i];
                if (Math.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) { t = 0; return false; } continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                tMin = Math.Max(tMin, Math.Min(t1, t2)); tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            t = tMin;
            return tMin <= tMax;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return All().Where(c =>
            {
                Bounds b = c.bounds;
                float nx = Mathf.Clamp(point.x, b.min.x, b.max.x), ny = Mathf.Clamp(point.y, b.min.y, b.max.y);
                return (new Vector2(nx, ny) - point).sqrMagnitude <= radius * radius;
            }).ToArray();
        }
        public static Collider2D OverlapPoint(Vector2 point) => Topmost(All().Where(c => c.OverlapPoint(point)));

        internal static void Reset() => _contacts.Clear();
    }
}
