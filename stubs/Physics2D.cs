// Plain stand-in for the Unity engine, not the engine: 2D boxes, bodies, contacts and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezeRotation = 4 }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        public RigidbodyType2D bodyType;
        Vector2 force;

        /// <summary>Applied at the next physics step as velocity += force / mass × dt.</summary>
        public void AddForce(Vector2 f) => force += f;

        internal void Move()
        {
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                // Gravity here is always 9.81 downward times gravityScale, whereas Unity reads the
                // settable Physics2D.gravity.
                velocity += force / mass * Time.fixedDeltaTime + new Vector2(0, -9.81f * gravityScale * Time.fixedDeltaTime);
            }
            force = new Vector2(0, 0);
            if (bodyType == RigidbodyType2D.Static)
            {
                return;
            }
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
            {
                velocity.x = 0;
            }
            transform.position += (Vector3)(velocity * Time.fixedDeltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
        internal virtual void Bounds(out Vector2 min, out Vector2 max) => min = max = transform.position;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        /// <summary>The box in the world: offset and size scaled by the object's localScale.</summary>
        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            // Only localScale is used and rotation is ignored, so the box stays axis-aligned and a
            // parent's scale is left out; Unity's box turns with the object and takes its parents'
            // scale into account.
            Vector3 s = transform.localScale;
            Vector2 centre = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            Vector2 half = new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) / 2;
            min = centre - half;
            max = centre + half;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        const float Skin = 0.02f;
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Engine.Live<Collider2D>().Where(c => c.enabled).ToList();

        /// <summary>The nearest collider on the mask along the ray; a negative distance casts backwards, triggers count.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            if (distance < 0)
            {
                direction = direction * -1;
                distance = -distance;
            }
            Vector2 d = direction.normalized;
            RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                c.Bounds(out Vector2 min, out Vector2 max);
                float enter = 0, exit = distance;
                if (Slab(origin.x, d.x, min.x, max.x, ref enter, ref exit) && Slab(origin.y, d.y, min.y, max.y, ref enter, ref exit) && enter < best.distance)
                {
                    best = new RaycastHit2D { collider = c, distance = enter };
                }
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(d) < 1e-6f)
            {
                return o >= min && o <= max;
            }
            float t1 = (min - o) / d, t2 = (max - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                c.Bounds(out Vector2 min, out Vector2 max);
                Vector2 nearest = new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
                if (Vector2.Distance(nearest, point) <= radius)
                {
                    return c;
                }
            }
            return null;
        }

        static bool Overlap(Collider2D a, Collider2D b, float skin, out float dx, out float dy)
        {
            a.Bounds(out Vector2 a0, out Vector2 a1);
            b.Bounds(out Vector2 b0, out Vector2 b1);
            dx = Math.Min(a1.x, b1.x) - Math.Max(a0.x, b0.x) + skin;
            dy = Math.Min(a1.y, b1.y) - Math.Max(a0.y, b0.y) + skin;
            return dx > 0 && dy > 0;
        }

        static bool IsDynamic(Collider2D c) => c.attachedRigidbody?.bodyType == RigidbodyType2D.Dynamic;

        /// <summary>
        /// Moves the bodies, pushes dynamic ones out of solid colliders that have no dynamic body along the
        /// shallowest axis, then sends the contact messages.
        /// </summary>
        internal static void Step()
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
            {
                body.Move();
                if (body.bodyType != RigidbodyType2D.Dynamic)
                {
                    continue;
                }
                foreach (Collider2D mine in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                {
                    // Only colliders without a dynamic body push back, so two dynamic bodies pass
                    // through each other here, where Unity separates them; the push is along one
                    // axis per pair, with no friction or bounce.
                    foreach (Collider2D other in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger && !IsDynamic(c)))
                    {
                        if (Overlap(mine, other, 0, out float dx, out float dy))
                        {
                            mine.Bounds(out Vector2 a0, out Vector2 a1);
                            other.Bounds(out Vector2 b0, out Vector2 b1);
                            if (dx < dy)
                            {
                                float s = a0.x + a1.x < b0.x + b1.x ? -1 : 1;
                                body.transform.position += new Vector3(s * dx, 0);
                                body.velocity.x = body.velocity.x * s < 0 ? 0 : body.velocity.x;
                            }
                            else
                            {
                                float s = a0.y + a1.y < b0.y + b1.y ? -1 : 1;
                                body.transform.position += new Vector3(0, s * dy);
                                body.velocity.y = body.velocity.y * s < 0 ? 0 : body.velocity.y;
                            }
                        }
                    }
                }
            }
            Rigidbody.Step();

            colliders = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Messages go to any pair where either side has a body, kinematic and static
                    // ones included; Unity sends no collision messages between two kinematic
                    // bodies unless full kinematic contacts is turned on.
                    if (a.gameObject != b.gameObject && (a.attachedRigidbody != null || b.attachedRigidbody != null) && Overlap(a, b, Skin, out _, out _))
                    {
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                    }
                }
            }
            foreach (var pair in now)
            {
                Notify(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
            {
                Notify(pair, "Exit");
            }
            contacts = now;
        }

        static void Notify((Collider2D a, Collider2D b) pair, string phase)
        {
            if (pair.a.isTrigger || pair.b.isTrigger)
            {
                Engine.Send(pair.a.gameObject, "OnTrigger" + phase + "2D", pair.b);
                Engine.Send(pair.b.gameObject, "OnTrigger" + phase + "2D", pair.a);
            }
            else
            {
                Engine.Send(pair.a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = pair.b });
                Engine.Send(pair.b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = pair.a });
            }
        }
    }
}
