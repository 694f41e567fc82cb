// Stand-in for Unity's 2D physics, enough for the game: bodies fall with gravity, land on the top
// of solid boxes while moving down (the traps are passed from below), and touch triggers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Moves each live body that has a box collider and no Y freeze by gravity and velocity, and
    /// stops it on the highest solid top it crosses while falling. It sends collision and trigger
    /// messages through Engine and keeps the ground and overlaps between steps.
    /// </summary>
    [System.Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public RigidbodyConstraints2D constraints;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Bounds here come from size and position only, with no offset, scale or rotation, unlike
        /// Unity's BoxCollider2D.
        /// </summary>
        internal float Left { get { return transform.position.x - size.x / 2; } }
        internal float Right { get { return transform.position.x + size.x / 2; } }
        internal float Bottom { get { return transform.position.y - size.y / 2; } }
        internal float Top { get { return transform.position.y + size.y / 2; } }

        internal bool Overlaps(BoxCollider2D other)
        {
            return Left < other.Right && other.Left < Right && Bottom < other.Top && other.Bottom < Top;
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; private set; }
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        /// <summary>
        /// A fixed downward gravity here, unlike Unity, where Physics2D.gravity is a settable
        /// Vector2 that defaults to (0, -9.81).
        /// </summary>
        public const float Gravity = 9.81f;
        private const float Epsilon = 0.0001f;

        private static Dictionary<BoxCollider2D, BoxCollider2D> _contacts = new Dictionary<BoxCollider2D, BoxCollider2D>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> _triggers = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Clear()
        {
            _contacts.Clear();
            _triggers.Clear();
        }

        internal static void Simulate(float dt)
        {
            List<GameObject> live = Engine.LiveObjects().ToList();
            List<BoxCollider2D> boxes = live.SelectMany(go => go.GetComponents<BoxCollider2D>()).Where(b => b.enabled).ToList();
            foreach (Rigidbody2D body in live.Select(go => go.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                if (own == null || body._destroyed)
                {
                    continue;
                }
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) == 0)
                {
                    Move(body, own, boxes, dt);
                }
                foreach (BoxCollider2D trigger in boxes.Where(b => b.isTrigger && b.gameObject != body.gameObject))
                {
                    bool overlaps = !trigger._destroyed && own.Overlaps(trigger);
                    if (overlaps && _triggers.Add((own, trigger)))
                    {
                        // Only OnTriggerEnter2D is sent here; Unity also sends OnTriggerStay2D and
                        // OnTriggerExit2D.
                        Engine.Call(body.gameObject, "OnTriggerEnter2D", trigger);
                        Engine.Call(trigger.gameObject, "OnTriggerEnter2D", own);
                    }
                    else if (!overlaps)
                    {
                        _triggers.Remove((own, trigger));
                    }
                }
            }
        }

        private static void Move(Rigidbody2D body, BoxCollider2D own, List<BoxCollider2D> boxes, float dt)
        {
            Vector2 v = body.velocity;
            v.y -= Gravity * body.gravityScale * dt;
            if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
            {
                v.x = 0;
            }
            Vector3 position = body.transform.position;
            float half = own.size.y / 2;
            float oldBottom = position.y - half;
            position = position + new Vector3(v.x, v.y, 0) * dt;
            float newBottom = position.y - half;

            BoxCollider2D ground = null;
            if (v.y <= 0)
            {
                ground = boxes
                    .Where(b => !b.isTrigger && b.gameObject != body.gameObject && !b._destroyed)
                    .Where(b => b.Left < position.x + own.size.x / 2 && position.x - own.size.x / 2 < b.Right)
                    .Where(b => oldBottom >= b.Top - Epsilon && newBottom <= b.Top)
                    .OrderByDescending(b => b.Top).FirstOrDefault();
            }
            if (ground != null)
            {
                position.y = ground.Top + half;
                v.y = 0;
            }
            body.velocity = v;
            body.transform.position = position;

            BoxCollider2D previous;
            _contacts.TryGetValue(own, out previous);
            if (!(previous is null) && !ReferenceEquals(previous, ground))
            {
                _contacts.Remove(own);
                Engine.Call(body.gameObject, "OnCollisionExit2D", new Collision2D(previous));
                Engine.Call(previous.gameObject, "OnCollisionExit2D", new Collision2D(own));
            }
            if (ground != null)
            {
                string message = ReferenceEquals(previous, ground) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                _contacts[own] = ground;
                Engine.Call(body.gameObject, message, new Collision2D(ground));
                Engine.Call(ground.gameObject, message, new Collision2D(own));
            }
        }
    }
}
