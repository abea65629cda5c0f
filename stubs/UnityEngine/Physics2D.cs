// Stand-in for Unity's 2D physics: upright boxes only. Each fixed step dynamic bodies fall and move,
// a dynamic body rests on top of a solid kinematic or static box, and new overlaps send
// OnTriggerEnter2D or OnCollisionEnter2D to both sides. No rotation, no impulses.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public float angularVelocity;
        public float angularDrag = 0.05f;

        public Vector2 position
        {
            get => new Vector2(transform.position.x, transform.position.y);
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal virtual Vector2 Size => Vector2.zero;

        internal Rect Bounds
        {
            get
            {
                var p = transform.position;
                // The box uses position and offset only; Unity also scales the box by the
                // transform's scale and turns it with its rotation.
                return new Rect(p.x + offset.x - Size.x / 2, p.y + offset.y - Size.y / 2, Size.x, Size.y);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
    }

    public static class Physics2D
    {
        public const float Gravity = -9.81f;
        private const float Skin = 0.001f;
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            var colliders = Host.LiveObjects().Where(o => o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            // Only dynamic bodies move; a kinematic body's velocity is never applied here, while
            // Unity moves kinematic bodies by their velocity.
            var bodies = Host.LiveObjects().Where(o => o.activeInHierarchy)
                .Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && b.bodyType == RigidbodyType2D.Dynamic).ToList();
            foreach (var body in bodies)
            {
                var before = body.position;
                body.velocity = new Vector2(body.velocity.x, body.velocity.y + Gravity * body.gravityScale * dt);
                body.position = before + body.velocity * dt;
                Rest(body, before, colliders);
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < colliders.Count; i++)
            {
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    if (Interacts(colliders[i], colliders[j]) && Overlap(colliders[i].Bounds, colliders[j].Bounds))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            // Only new overlaps give messages; OnTriggerExit2D, OnTriggerStay2D, OnCollisionExit2D
            // and OnCollisionStay2D are never sent, unlike in Unity.
            var entered = now.Where(pair => !touching.Contains(pair)).ToList();
            touching = now;
            foreach (var (a, b) in entered)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        private static void Rest(Rigidbody2D body, Vector2 before, List<Collider2D> colliders)
        {
            foreach (var own in body.GetComponents<Collider2D>().Where(c => !c.isTrigger && c.enabled))
            {
                foreach (var floor in colliders)
                {
                    var floorBody = floor.attachedRigidbody;
                    // Dynamic bodies never block each other here, so two solid dynamic boxes pass
                    // through one another, whereas Unity keeps them apart.
                    if (floor.isTrigger || (floorBody != null && floorBody.bodyType == RigidbodyType2D.Dynamic))
                    {
                        continue;
                    }
                    var box = own.Bounds;
                    var top = floor.Bounds.y + floor.Bounds.height;
                    var bottomBefore = box.y - (body.position.y - before.y);
                    var across = box.x < floor.Bounds.x + floor.Bounds.width && box.x + box.width > floor.Bounds.x;
                    if (across && body.velocity.y <= 0 && box.y < top && bottomBefore >= top - Skin)
                    {
                        body.position = new Vector2(body.position.x, body.position.y + top - box.y);
                        body.velocity = new Vector2(body.velocity.x, 0);
                    }
                }
            }
        }

        private static bool Interacts(Collider2D a, Collider2D b)
        {
            var bodyA = a.attachedRigidbody;
            var bodyB = b.attachedRigidbody;
            if (bodyA != null && bodyA == bodyB)
            {
                return false;
            }
            if (a.isTrigger || b.isTrigger)
            {
                return bodyA != null || bodyB != null;
            }
            return (bodyA != null && bodyA.bodyType == RigidbodyType2D.Dynamic) || (bodyB != null && bodyB.bodyType == RigidbodyType2D.Dynamic);
        }

        private static bool Overlap(Rect a, Rect b) =>
            a.x <= b.x + b.width + Skin && b.x <= a.x + a.width + Skin && a.y <= b.y + b.height + Skin && b.y <= a.y + a.height + Skin;

        private static void Send(Collider2D self, Collider2D other)
        {
            var trigger = self.isTrigger || other.isTrigger;
            var targets = new List<GameObject> { self.gameObject };
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                targets.Add(body.gameObject);
            }
            foreach (var go in targets)
            {
                foreach (var b in go.GetComponents<MonoBehaviour>())
                {
                    if (!go.activeInHierarchy || !other.gameObject.activeInHierarchy)
                    {
                        return;
                    }
                    if (b.enabled)
                    {
                        Host.Call(b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)other : new Collision2D { collider = other });
                    }
                }
            }
        }
    }
}
