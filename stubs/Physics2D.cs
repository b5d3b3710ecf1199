// Stand-in for Unity's 2D physics, plain: bodies move by their velocity, dynamic ones fall and stop
// against solid colliders, where friction slows their sliding; overlaps of circles and boxes (position
// + offset; rotation and scale ignored) give the trigger and collision messages. A pair with no
// Rigidbody2D gives no message.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public float mass = 1;
        public Vector2 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        /// <summary>Host: the physics material's friction (Unity's default material has 0.4).</summary>
        public float friction = 0.4f;

        /// <summary>The nearest Rigidbody2D in this object or its parents.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
                return null;
            }
        }

        internal Vector2 center => (Vector2)transform.position + offset;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        const float gravity = -9.81f, contact = 0.01f;
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> collisions = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() { triggers.Clear(); collisions.Clear(); }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            var probe = new CircleCollider2D { radius = radius };
            foreach (var c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Penetration(probe, point, c, out _) > -contact) return c;
            return null;
        }

        static List<Collider2D> Colliders() => Engine.Live<Collider2D>().FindAll(c => c.enabled);

        /// <summary>How deep b reaches into a (negative: the gap), and the normal that pushes a out of b.</summary>
        static float Penetration(Collider2D a, Vector2 ca, Collider2D b, out Vector2 normal)
        {
            Vector2 cb = b.center;
            if (a is CircleCollider2D ac && b is CircleCollider2D bc)
            {
                Vector2 d = ca - cb;
                normal = d.magnitude > 1e-5f ? d.normalized : new Vector2(0, 1);
                return ac.radius + bc.radius - d.magnitude;
            }
            if (a is BoxCollider2D ab && b is BoxCollider2D bb)
            {
                float dx = ca.x - cb.x, dy = ca.y - cb.y;
                float ox = (ab.size.x + bb.size.x) / 2 - Math.Abs(dx), oy = (ab.size.y + bb.size.y) / 2 - Math.Abs(dy);
                normal = ox < oy ? new Vector2(Math.Sign(dx) == 0 ? 1 : Math.Sign(dx), 0) : new Vector2(0, Math.Sign(dy) == 0 ? 1 : Math.Sign(dy));
                return Math.Min(ox, oy);
            }
            bool circleFirst = a is CircleCollider2D;
            var circle = (CircleCollider2D)(circleFirst ? a : b);
            var box = (BoxCollider2D)(circleFirst ? b : a);
            Vector2 cc = circleFirst ? ca : cb, bcn = circleFirst ? cb : ca, h = box.size / 2;
            Vector2 p = new Vector2(Math.Clamp(cc.x, bcn.x - h.x, bcn.x + h.x), Math.Clamp(cc.y, bcn.y - h.y, bcn.y + h.y));
            Vector2 dist = cc - p;
            float depth;
            if (dist.magnitude > 1e-5f) { normal = dist.normalized; depth = circle.radius - dist.magnitude; }
            else
            {
                float ex = h.x - Math.Abs(cc.x - bcn.x), ey = h.y - Math.Abs(cc.y - bcn.y);
                normal = ex < ey ? new Vector2(cc.x < bcn.x ? -1 : 1, 0) : new Vector2(0, cc.y < bcn.y ? -1 : 1);
                depth = circle.radius + Math.Min(ex, ey);
            }
            if (!circleFirst) normal = -normal;
            return depth;
        }

        internal static void Step(float dt)
        {
            var colliders = Colliders();
            foreach (var rb in Engine.Live<Rigidbody2D>())
            {
                if (!rb.isKinematic) rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y + gravity * rb.gravityScale * dt);
                rb.position = rb.position + rb.velocity * dt;
                if (rb.isKinematic) continue;
                foreach (var own in colliders)
                {
                    if (own.isTrigger || own.attachedRigidbody != rb) continue;
                    foreach (var other in colliders)
                    {
                        if (other.isTrigger || other.attachedRigidbody == rb) continue;
                        float depth = Penetration(own, own.center, other, out Vector2 n);
                        if (depth <= 0) continue;
                        // Mass plays no part here: a dynamic body is moved all the way out of
                        // whatever it touches, and the other body keeps its velocity, so dynamic
                        // bodies do not push each other the way Unity's do.
                        rb.position = rb.position + n * depth;
                        float into = Vector2.Dot(rb.velocity, n);
                        if (into >= 0) continue;
                        rb.velocity = rb.velocity - n * into;
                        // Friction takes at most the mixed friction times the push out of the surface.
                        Vector2 tangent = new Vector2(-n.y, n.x);
                        float slide = Vector2.Dot(rb.velocity, tangent), grip = -into * MathF.Sqrt(own.friction * other.friction);
                        rb.velocity = rb.velocity - tangent * Math.Clamp(slide, -grip, grip);
                    }
                }
            }

            var nowTriggers = new HashSet<(Collider2D, Collider2D)>();
            var nowCollisions = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                    if ((ra == null && rbb == null) || ra == rbb) continue;
                    var pair = a.id < b.id ? (a, b) : (b, a);
                    float depth = Penetration(a, a.center, b, out _);
                    // Two non-trigger colliders get collision messages here even when neither body
                    // is dynamic, such as two kinematic bodies, or a kinematic body and a collider
                    // with no body; Unity sends those no collision messages unless full kinematic
                    // contacts is on.
                    if (a.isTrigger || b.isTrigger) { if (depth > 0) nowTriggers.Add(pair); }
                    else if (depth > -contact) nowCollisions.Add(pair);
                }

            foreach (var p in nowTriggers) Send(p, triggers.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D", false);
            foreach (var p in triggers) if (!nowTriggers.Contains(p)) Send(p, "OnTriggerExit2D", false);
            foreach (var p in nowCollisions) Send(p, collisions.Contains(p) ? "OnCollisionStay2D" : "OnCollisionEnter2D", true);
            foreach (var p in collisions) if (!nowCollisions.Contains(p)) Send(p, "OnCollisionExit2D", true);
            triggers = nowTriggers;
            collisions = nowCollisions;
        }

        /// <summary>To each collider's object and its attached body's object; `other` is the other collider.</summary>
        static void Send((Collider2D a, Collider2D b) pair, string message, bool collision)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (self.destroyed) continue;
                object arg = collision ? new Collision2D { collider = other } : (object)other;
                var targets = new List<GameObject> { self.gameObject };
                Rigidbody2D rb = self.attachedRigidbody;
                if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
                foreach (var go in targets)
                    foreach (var c in go.components.ToArray())
                        if (c is MonoBehaviour && !c.destroyed) Engine.Message(c, message, new[] { arg });
            }
        }
    }
}
