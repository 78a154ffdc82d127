// Stand-in for the Unity engine's 2D physics (UnityEngine.Physics2D, Collider2D, BoxCollider2D,
// CircleCollider2D, Rigidbody2D, LayerMask): queries over the active colliders' simple shapes, trigger
// messages, and bodies that move by their velocity. No collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 Center { get { return (Vector2)transform.TransformPoint(offset); } }
        internal virtual Vector2 HalfSize { get { return Vector2.zero; } }
        internal virtual bool IsCircle { get { return false; } }
        internal virtual float Radius { get { return 0; } }
        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// Only the collider's own GameObject is searched here; Unity's attachedRigidbody also
        /// finds a Rigidbody2D on a parent.
        /// </summary>
        public Rigidbody2D attachedRigidbody { get { return GetComponent<Rigidbody2D>(); } }

        // Distance from a point to this shape (0 inside).
        internal float DistanceTo(Vector2 p)
        {
            Vector2 c = Center;
            if (IsCircle) return Math.Max(0, Vector2.Distance(p, c) - Radius);
            Vector2 h = HalfSize;
            float dx = Math.Max(0, Math.Abs(p.x - c.x) - h.x), dy = Math.Max(0, Math.Abs(p.y - c.y) - h.y);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
        internal bool Overlaps(Collider2D o)
        {
            if (IsCircle) return o.DistanceTo(Center) <= Radius;
            if (o.IsCircle) return DistanceTo(o.Center) <= o.Radius;
            Vector2 a = Center, b = o.Center, ha = HalfSize, hb = o.HalfSize;
            return Math.Abs(a.x - b.x) <= ha.x + hb.x && Math.Abs(a.y - b.y) <= ha.y + hb.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// The box ignores the transform's rotation, so the overlap and distance tests treat it as
        /// axis-aligned; Unity turns a BoxCollider2D with its transform.
        /// </summary>
        internal override Vector2 HalfSize
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool IsCircle { get { return true; } }
        internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1, drag, angularVelocity;
        public bool isKinematic;
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1);
        }
        internal void Step(float dt)
        {
            // A kinematic body is not moved at all here, and angularVelocity never turns the
            // transform; in Unity a kinematic Rigidbody2D still moves by its velocity, and angular
            // velocity rotates the body.
            if (isKinematic || !gameObject.activeInHierarchy) return;
            // Gravity is fixed at 9.81 downward here; Unity takes it from the Physics2D.gravity
            // setting.
            velocity += new Vector2(0, -9.81f) * gravityScale * dt;
            velocity *= 1f / (1f + drag * dt);
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point, normal;
        public float distance, fraction;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
    }

    public struct LayerMask
    {
        // The engine's built-in layers and the ones the game's scripts name.
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "Player"; names[10] = "GridBoxLayer"; names[11] = "Enemy"; names[31] = "Wall";
        }
        public int value;
        public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        static readonly HashSet<long> ignored = new HashSet<long>();
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        internal static void Reset() { ignored.Clear(); touching.Clear(); }
        public static void IgnoreLayerCollision(int a, int b) { IgnoreLayerCollision(a, b, true); }
        public static void IgnoreLayerCollision(int a, int b, bool ignore)
        {
            long k1 = a * 32L + b, k2 = b * 32L + a;
            if (ignore) { ignored.Add(k1); ignored.Add(k2); } else { ignored.Remove(k1); ignored.Remove(k2); }
        }

        static IEnumerable<Collider2D> All(int mask)
        {
            return Engine.ActiveObjects().Where(g => (mask & (1 << g.layer)) != 0)
                .SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.Live);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) { return OverlapCircleAll(point, radius, DefaultRaycastLayers); }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return All(layerMask).Where(c => c.DistanceTo(point) <= radius).ToArray();
        }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask) { return OverlapCircleAll(point, 0, layerMask).FirstOrDefault(); }
        public static Collider2D[] OverlapAreaAll(Vector2 a, Vector2 b) { return OverlapAreaAll(a, b, DefaultRaycastLayers); }
        public static Collider2D[] OverlapAreaAll(Vector2 a, Vector2 b, int layerMask)
        {
            Vector2 min = new Vector2(Math.Min(a.x, b.x), Math.Min(a.y, b.y)), max = new Vector2(Math.Max(a.x, b.x), Math.Max(a.y, b.y));
            Vector2 center = (min + max) / 2, half = (max - min) / 2;
            return All(layerMask).Where(c =>
            {
                Vector2 q = new Vector2(Mathf.Clamp(c.Center.x, min.x, max.x), Mathf.Clamp(c.Center.y, min.y, max.y));
                return c.DistanceTo(q) <= 0;
            }).ToArray();
        }

        // Hits along the segment a-b, nearest first (sampled finely along the segment).
        public static RaycastHit2D[] LinecastAll(Vector2 a, Vector2 b) { return LinecastAll(a, b, DefaultRaycastLayers); }
        public static RaycastHit2D[] LinecastAll(Vector2 a, Vector2 b, int layerMask)
        {
            float length = Vector2.Distance(a, b);
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in All(layerMask))
            {
                // Each collider is tested at points about 0.02 apart, so a hit point can lie up to
                // one step inside the shape and its normal stays zero; Unity computes the exact
                // crossing point and the surface normal.
                int steps = Math.Max(1, (int)(length / 0.02f));
                for (int i = 0; i <= steps; i++)
                {
                    Vector2 p = Vector2.Lerp(a, b, (float)i / steps);
                    if (c.DistanceTo(p) <= 0)
                    {
                        hits.Add(new RaycastHit2D { collider = c, point = p, distance = Vector2.Distance(a, p), fraction = length == 0 ? 0 : Vector2.Distance(a, p) / length });
                        break;
                    }
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            if (direction.magnitude < 1e-6f)
            {
                Collider2D c = OverlapPoint(origin, layerMask);
                return c == null ? new RaycastHit2D() : new RaycastHit2D { collider = c, point = origin };
            }
            // An infinite distance becomes 1000 units here; Unity's ray has no such limit.
            float d = float.IsInfinity(distance) ? 1000 : distance;
            return LinecastAll(origin, origin + direction.normalized * d, layerMask).FirstOrDefault();
        }

        // After each FixedUpdate: move the bodies, then send the trigger messages.
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in Engine.ActiveObjects().SelectMany(g => g.GetComponents<Rigidbody2D>()).ToArray()) rb.Step(dt);
            var colliders = All(-1).ToArray();
            var now = new HashSet<Tuple<Collider2D, Collider2D>>();
            foreach (Collider2D a in colliders.Where(c => c.isTrigger))
                foreach (Collider2D b in colliders)
                {
                    if (a.gameObject == b.gameObject) continue;
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (ignored.Contains(a.gameObject.layer * 32L + b.gameObject.layer)) continue;
                    if (a.Overlaps(b)) { now.Add(Tuple.Create(a, b)); now.Add(Tuple.Create(b, a)); }
                }
            foreach (var p in now)
                Send(p.Item1, touching.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D", p.Item2);
            foreach (var p in touching)
                if (!now.Contains(p) && !p.Item1.destroyed) Send(p.Item1, "OnTriggerExit2D", p.Item2);
            touching = now;
        }

        static void Send(Collider2D self, string message, Collider2D other)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }
    }
}
