// Stand-in for the Unity engine: a minimal 2D physics step (gravity, landing on boxes, ground friction,
// solid sides, raycasts, contact messages). Not Unity's solver: no pushing between bodies, no rotation.
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    [Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Step moves only Dynamic bodies, so a Kinematic body never moves by its velocity here,
        /// unlike in Unity.
        /// </summary>
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        /// <summary>
        /// Step never reads this field, so the freeze flags have no effect, whereas Unity holds the
        /// frozen axes still.
        /// </summary>
        public RigidbodyConstraints2D constraints;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size { get { return Vector2.zero; } }
        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(Math.Abs(Size.x * s.x) / 2, Math.Abs(Size.y * s.y) / 2);
            Vector3 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0);
            min = new Vector2(c.x - half.x, c.y - half.y);
            max = new Vector2(c.x + half.x, c.y + half.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size { get { return size; } }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// This is a single float added to vertical speed, whereas Unity's Physics2D.gravity is a
        /// Vector2.
        /// </summary>
        public static float gravity = -9.81f;
        internal static bool[,] ignored = new bool[32, 32];
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        internal static void Reset()
        {
            ignored = new bool[32, 32];
            touching.Clear();
        }

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (Component c in Engine.LiveComponents())
                if (c is Collider2D col && col.enabled && col.gameObject.activeInHierarchy) list.Add(col);
            return list;
        }

        static bool IsDynamic(GameObject go)
        {
            var rb = go.GetComponent<Rigidbody2D>();
            return rb != null && rb.bodyType == RigidbodyType2D.Dynamic;
        }

        /// <summary>A box the body stands on or is stopped by: not a trigger, not its own, not a dynamic body's, layers not ignored.</summary>
        static bool SolidFor(Rigidbody2D rb, Collider2D g)
        {
            return !g.isTrigger && g.gameObject != rb.gameObject && !IsDynamic(g.gameObject) && !ignored[g.gameObject.layer, rb.gameObject.layer];
        }

        /// <summary>
        /// There is no layer mask, so every enabled collider on an active object, triggers
        /// included, can be hit. That includes the Ignore Raycast layer, which Unity's default
        /// raycast skips. The hit has no normal.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 d = direction.magnitude > 0 ? direction * (1f / direction.magnitude) : Vector2.zero;
            RaycastHit2D best = default;
            float bestT = float.MaxValue;
            foreach (Collider2D col in Colliders())
            {
                col.Bounds(out Vector2 min, out Vector2 max);
                float t0 = 0f, t1 = distance;
                if (!Slab(origin.x, d.x, min.x, max.x, ref t0, ref t1) || !Slab(origin.y, d.y, min.y, max.y, ref t0, ref t1)) continue;
                if (t0 < bestT)
                {
                    bestT = t0;
                    best = new RaycastHit2D { collider = col, distance = t0, point = origin + d * t0 };
                }
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            if (a > b) { float tmp = a; a = b; b = tmp; }
            t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
            return t0 <= t1;
        }

        /// <summary>One fixed step: bodies fall and move, land on solid boxes, contacts that begin send messages.</summary>
        internal static void Step(float dt)
        {
            List<Collider2D> cols = Colliders();
            foreach (Component c in Engine.LiveComponents())
            {
                if (!(c is Rigidbody2D rb) || rb.bodyType != RigidbodyType2D.Dynamic || !rb.gameObject.activeInHierarchy) continue;
                Vector2 v = rb.velocity;
                v.y += gravity * rb.gravityScale * dt;
                Collider2D own = null;
                foreach (var oc in rb.GetComponents<BoxCollider2D>())
                    if (oc.enabled && !oc.isTrigger) { own = oc; break; }
                float oldBottom = 0;
                if (own != null) { own.Bounds(out Vector2 omin, out _); oldBottom = omin.y; }
                rb.transform.position = rb.transform.position + new Vector3(v.x * dt, v.y * dt, 0);
                if (own != null && v.y <= 0)
                {
                    own.Bounds(out Vector2 min, out Vector2 max);
                    float top = float.NegativeInfinity;
                    foreach (Collider2D g in cols)
                    {
                        if (!SolidFor(rb, g)) continue;
                        g.Bounds(out Vector2 gmin, out Vector2 gmax);
                        if (gmax.x <= min.x || gmin.x >= max.x) continue;
                        if (gmax.y <= oldBottom + 1e-4f && gmax.y >= min.y && gmax.y > top) top = gmax.y;
                    }
                    if (top > float.NegativeInfinity)
                    {
                        rb.transform.position = rb.transform.position + new Vector3(0, top - min.y, 0);
                        // Unity's default friction (0.4) slows a grounded body's horizontal speed.
                        float slow = 0.4f * -gravity * rb.gravityScale * dt;
                        v = new Vector2(Math.Abs(v.x) <= slow ? 0 : v.x - Math.Sign(v.x) * slow, 0);
                    }
                }
                if (own != null) v = PushOut(rb, own, cols, v);
                rb.velocity = v;
            }
            Contacts(Colliders());
        }

        /// <summary>A body inside a solid box leaves it by the shorter way: walls stop it, ceilings stop its rise.</summary>
        static Vector2 PushOut(Rigidbody2D rb, Collider2D own, List<Collider2D> cols, Vector2 v)
        {
            foreach (Collider2D g in cols)
            {
                if (!SolidFor(rb, g)) continue;
                own.Bounds(out Vector2 min, out Vector2 max);
                g.Bounds(out Vector2 gmin, out Vector2 gmax);
                float px = Math.Min(max.x - gmin.x, gmax.x - min.x), py = Math.Min(max.y - gmin.y, gmax.y - min.y);
                if (px <= 1e-3f || py <= 1e-3f) continue;
                bool before = min.x + max.x < gmin.x + gmax.x, below = min.y + max.y < gmin.y + gmax.y;
                if (px < py)
                {
                    rb.transform.position += new Vector3(before ? gmin.x - max.x : gmax.x - min.x, 0, 0);
                    if (before ? v.x > 0 : v.x < 0) v.x = 0;
                }
                else if (below)
                {
                    rb.transform.position += new Vector3(0, gmin.y - max.y, 0);
                    if (v.y > 0) v.y = 0;
                }
            }
            return v;
        }

        /// <summary>
        /// Only the start of a contact sends a message. No Stay or Exit messages are sent, though
        /// Unity sends both.
        /// </summary>
        static void Contacts(List<Collider2D> cols)
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            var begun = new List<(Collider2D, Collider2D)>();
            var bounds = new (Vector2 min, Vector2 max)[cols.Count];
            for (int i = 0; i < cols.Count; i++) { cols[i].Bounds(out bounds[i].min, out bounds[i].max); }
            for (int i = 0; i < cols.Count; i++)
            {
                bool iBody = cols[i].GetComponent<Rigidbody2D>() != null;
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (!iBody && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (ignored[a.gameObject.layer, b.gameObject.layer]) continue;
                    const float eps = 0.01f;
                    if (bounds[i].max.x + eps < bounds[j].min.x || bounds[j].max.x + eps < bounds[i].min.x) continue;
                    if (bounds[i].max.y + eps < bounds[j].min.y || bounds[j].max.y + eps < bounds[i].min.y) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) begun.Add((a, b));
                }
            }
            touching = now;
            foreach (var (a, b) in begun)
            {
                if (a.destroyed || b.destroyed) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendMessage(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendMessage(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Engine.SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
        }
    }
}
