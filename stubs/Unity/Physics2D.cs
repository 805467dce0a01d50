// Stand-in for the Unity engine (not Unity's code): plain 2D physics — bodies move by their velocity
// under gravity, overlapping collider bounds send trigger and collision messages; no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2 Extents => Vector2.zero;
        internal Vector2 Center
        {
            get { Vector3 s = transform.lossyScale; return transform.position + new Vector3(offset.x * s.x, offset.y * s.y); }
        }
        internal bool Active => !destroyed && enabled && gameObject.Live && gameObject.activeInHierarchy;
        /// <summary>
        /// Both shapes are tested as axis-aligned boxes from their extents, so a circle overlaps
        /// like its bounding square; Unity tests the true shapes. OverlapCircleAll uses the same
        /// box extents.
        /// </summary>
        internal bool Overlaps(Collider2D o)
        {
            Vector2 d = Center - o.Center, e = Extents + o.Extents;
            return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 Extents
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Extents
        {
            get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector2(r, r); }
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        /// <summary>
        /// A read-only field here, unlike Unity, where Physics2D.gravity is a property a script can
        /// set.
        /// </summary>
        public static readonly Vector2 gravity = new Vector2(0f, -9.81f);
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders().Where(c =>
            {
                Vector2 d = point - c.Center, e = c.Extents;
                var nearest = new Vector2(Math.Clamp(d.x, -e.x, e.x), Math.Clamp(d.y, -e.y, e.y));
                return (d - nearest).magnitude <= radius;
            }).ToArray();

        static List<Collider2D> Colliders() => Host.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.Active).ToList();

        internal static void Simulate(float dt)
        {
            foreach (var rb in Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                if (rb.bodyType == RigidbodyType2D.Static) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += gravity * rb.gravityScale * dt;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                rb.transform.rotation = rb.transform.rotation * Quaternion.Euler(0f, 0f, rb.angularVelocity * dt);
            }
            var all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && !SameBody(all[i], all[j]) && all[i].Overlaps(all[j])) now.Add((all[i], all[j]));
            foreach (var pair in now.ToList())
                Send(pair, contacts.Contains(pair) ? "Stay2D" : "Enter2D");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
                Send(pair, "Exit2D");
            contacts = now;
        }

        static bool SameBody(Collider2D a, Collider2D b) => a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody;

        static void Send((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            // Unity sends OnCollisionStay2D on every step of a contact; this stub sends only Enter
            // and Exit for non-trigger pairs.
            if (!trigger && phase == "Stay2D") return;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!self.Active || !other.Active) return;
                    if (mb.awoken && !mb.destroyed)
                        Host.Send(mb, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? (object)other : new Collision2D { collider = other });
                }
        }
    }
}
