// A plain stand-in for the Unity engine (not a rebuild): plain 2D box physics. Boxes stay
// axis-aligned. Each step moves the non-kinematic bodies by gravity and velocity, swept so that a
// fast body cannot pass through a box; a body that meets an enabled non-trigger box stops against it
// (resting on top when falling; one that sinks into a box below its centre is pushed back on top),
// and both objects get OnCollisionEnter2D once per new contact.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public float drag;
        Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) velocity = velocity + f / mass;
            else force = force + f;
        }

        internal Vector2 TakeForce()
        {
            Vector2 f = force;
            force = new Vector2(0, 0);
            return f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        public static float gravity = -9.81f;
        const float eps = 1e-4f;
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            var solids = new List<BoxCollider2D>();
            var bodies = new List<Rigidbody2D>();
            foreach (var go in Host.scene)
            {
                if (!go.activeInHierarchy) continue;
                var box = go.GetComponent<BoxCollider2D>();
                if (box != null && box.enabled && !box.isTrigger) solids.Add(box);
                var body = go.GetComponent<Rigidbody2D>();
                if (body != null && !body.isKinematic) bodies.Add(body);
            }
            // The lowest bodies move first, so a stack settles in one step.
            bodies.Sort((a, b) => a.transform.position.y.CompareTo(b.transform.position.y));

            var now = new HashSet<(Collider2D, Collider2D)>();
            var fresh = new List<(Collider2D, Collider2D)>();
            foreach (var body in bodies)
            {
                body.velocity = body.velocity + new Vector2(0, gravity * body.gravityScale * dt) + body.TakeForce() / body.mass * dt;
                body.velocity = body.velocity * (1f / (1f + dt * body.drag));
                var own = body.GetComponent<BoxCollider2D>();
                Vector3 p = body.transform.position;
                if (own == null || !solids.Contains(own))
                {
                    body.transform.position = p + (Vector3)(body.velocity * dt);
                    continue;
                }
                var hits = new List<BoxCollider2D>();
                p.y += Sweep(own, p, 1, body.velocity.y * dt, solids, hits);
                if (hits.Count > 0) body.velocity.y = 0;
                int before = hits.Count;
                p.x += Sweep(own, p, 0, body.velocity.x * dt, solids, hits);
                if (hits.Count > before) body.velocity.x = 0;
                body.transform.position = p;
                foreach (var other in hits)
                {
                    if (now.Contains((own, other)) || now.Contains((other, own))) continue;
                    now.Add((own, other));
                    if (!contacts.Contains((own, other)) && !contacts.Contains((other, own))) fresh.Add((own, other));
                }
            }
            contacts = now;
            foreach (var (a, b) in fresh)
            {
                Host.SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                Host.SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
            }
        }

        // Moves the box along one axis (0 x, 1 y) by at most delta, stopping at the first box in the
        // way; the boxes met at that distance are added to hits.
        static float Sweep(BoxCollider2D own, Vector3 p, int axis, float delta, List<BoxCollider2D> solids, List<BoxCollider2D> hits)
        {
            if (delta == 0) return 0;
            float best = delta;
            var met = new List<(BoxCollider2D, float)>();
            foreach (var other in solids)
            {
                if (other == own) continue;
                Vector3 q = other.transform.position;
                float across = axis == 1 ? Math.Abs(p.x - q.x) - (own.size.x + other.size.x) / 2 : Math.Abs(p.y - q.y) - (own.size.y + other.size.y) / 2;
                if (across > -eps) continue;
                float a = axis == 1 ? p.y : p.x, b = axis == 1 ? q.y : q.x;
                float reach = axis == 1 ? (own.size.y + other.size.y) / 2 : (own.size.x + other.size.x) / 2;
                // Gap between the facing sides, measured in the direction of motion. A body that
                // already sinks into a box below its centre is pushed back out on top of it.
                float gap = delta < 0 ? (a - b) - reach : (b - a) - reach;
                bool pushedOut = axis == 1 && gap < -eps && (delta < 0 ? a > b : a < b);
                if (gap < -eps && !pushedOut || gap > Math.Abs(delta)) continue;
                float allowed = delta < 0 ? -gap : gap;
                met.Add((other, allowed));
                if (delta < 0 ? allowed > best : allowed < best) best = allowed;
            }
            foreach (var (other, allowed) in met)
                if (Math.Abs(allowed - best) < eps) hits.Add(other);
            return best;
        }
    }
}
