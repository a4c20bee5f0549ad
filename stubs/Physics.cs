/*
 * Stand-in for the Unity engine: plain 2D physics. Bodies move by their velocity and turn by their
 * angular velocity, slowed by drag; enabled unrotated boxes that begin or keep overlapping send
 * trigger or collision messages to the scripts of both objects. There is no collision response.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float drag;
        public float angularDrag;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;

        public Vector2 position => transform.position;

        /// <summary>The turn about z in degrees, kept in the transform.</summary>
        public float rotation
        {
            get => transform.rotation.eulerAngles.z;
            set => transform.rotation = Quaternion.Euler(0, 0, value);
        }

        /// <summary>
        /// The body is moved at once here, unlike Unity, which moves it to the target during the
        /// next physics update.
        /// </summary>
        public void MovePosition(Vector2 target) => transform.position = new Vector3(target.x, target.y, transform.position.z);
        public void MoveRotation(float angle) => rotation = angle;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 p = transform.position, q = other.transform.position;
            Vector3 s = transform.lossyScale, t = other.transform.lossyScale;
            return Math.Abs(p.x - q.x) + 1e-4f < (Math.Abs(size.x * s.x) + Math.Abs(other.size.x * t.x)) / 2
                && Math.Abs(p.y - q.y) + 1e-4f < (Math.Abs(size.y * s.y) + Math.Abs(other.size.y * t.y)) / 2;
        }

        /// <summary>The distance along the ray at which it enters the box, or -1.</summary>
        internal float RayDistance(Vector2 origin, Vector2 direction, float distance)
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            float near = 0, far = distance;
            float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, c = { p.x, p.y }, h = { Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2 };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (Math.Abs(o[i] - c[i]) > h[i]) return -1;
                    continue;
                }
                float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D a, Collider2D b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        /// <summary>The first collider whose box the ray meets within the distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            float m = direction.magnitude;
            var hit = new RaycastHit2D();
            if (m == 0) return hit;
            direction = direction * (1 / m);
            float best = float.MaxValue;
            foreach (BoxCollider2D box in Colliders(EngineLoop.ActiveObjects()))
            {
                float at = box.RayDistance(origin, direction, distance);
                if (at >= 0 && at < best) { best = at; hit.collider = box; }
            }
            return hit;
        }

        internal static void Clear()
        {
            ignored.Clear();
            contacts.Clear();
        }

        static List<BoxCollider2D> Colliders(IEnumerable<GameObject> objects)
        {
            return objects.SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => !c.IsDead && c.enabled).ToList();
        }

        internal static void Step(float dt)
        {
            IEnumerable<GameObject> objects = EngineLoop.ActiveObjects();
            var bodies = objects.SelectMany(g => g.components.OfType<Rigidbody2D>()).Where(b => !b.IsDead).ToList();
            foreach (Rigidbody2D body in bodies)
            {
                // No gravity is applied here, unlike Unity, which pulls Dynamic bodies by
                // Physics2D.gravity times gravityScale.
                if (body.bodyType == RigidbodyType2D.Static) continue;
                body.velocity = body.velocity * (1 / (1 + body.drag * dt));
                body.angularVelocity *= 1 / (1 + body.angularDrag * dt);
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
                if (body.angularVelocity != 0) body.rotation += body.angularVelocity * dt;
            }

            List<BoxCollider2D> colliders = Colliders(objects);
            var moving = new HashSet<GameObject>(bodies.Select(b => b.gameObject));
            var now = new HashSet<(Collider2D, Collider2D)>();
            var messages = new List<Action>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (!moving.Contains(colliders[i].gameObject)) continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    // A pair of two moving bodies is met twice; it counts once, from its first.
                    if (a.gameObject == b.gameObject || (j < i && moving.Contains(b.gameObject)) || ignored.Contains((a, b))) continue;
                    if (!a.Overlaps(b)) continue;
                    now.Add((a, b));
                    now.Add((b, a));
                    bool began = !contacts.Contains((a, b));
                    // Only enter and stay messages are sent here, and collisions get no stay. This
                    // stub never sends OnTriggerExit2D, OnCollisionStay2D or OnCollisionExit2D,
                    // all of which Unity sends.
                    if (a.isTrigger || b.isTrigger)
                    {
                        string message = began ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        messages.Add(() => EngineLoop.SendToAll(a.gameObject, message, b));
                        messages.Add(() => EngineLoop.SendToAll(b.gameObject, message, a));
                    }
                    else if (began)
                    {
                        messages.Add(() => EngineLoop.SendToAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b }));
                        messages.Add(() => EngineLoop.SendToAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a }));
                    }
                }
            }
            contacts = now;
            foreach (Action message in messages) message();
        }
    }
}
