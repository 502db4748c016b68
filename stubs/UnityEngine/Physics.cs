// Stand-in for Unity's physics, plain: bodies move by their velocity (no gravity), boxes are
// axis-aligned in world space, and scripts get trigger and collision messages when boxes start to
// overlap, where they were placed or after a move (trigger exit when they part). There is no
// collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float mass = 1f;
        public bool isKinematic;
        internal Vector3? moveTo;

        public void MovePosition(Vector3 position) { moveTo = position; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.TransformPoint(center), b = other.transform.TransformPoint(other.center);
            Vector3 ha = Vector3.Scale(transform.lossyScale, size) / 2f, hb = Vector3.Scale(other.transform.lossyScale, other.size) / 2f;
            return Mathf.Abs(a.x - b.x) < Mathf.Abs(ha.x) + Mathf.Abs(hb.x)
                && Mathf.Abs(a.y - b.y) < Mathf.Abs(ha.y) + Mathf.Abs(hb.y)
                && Mathf.Abs(a.z - b.z) < Mathf.Abs(ha.z) + Mathf.Abs(hb.z);
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    internal static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>Tests the overlaps where the bodies were placed, moves them, and tests again.</summary>
        internal static void Step()
        {
            Contacts();
            foreach (var body in Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Rigidbody>()).ToList())
            {
                if (body.moveTo.HasValue)
                    body.transform.position = body.moveTo.Value;
                else if (!body.isKinematic)
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
                body.moveTo = null;
            }
            Contacts();
        }

        static void Contacts()
        {
            var live = Engine.objects.Where(go => go.activeInHierarchy).ToList();
            var boxes = live.SelectMany(go => go.components.OfType<BoxCollider>()).Where(c => c.enabled).OrderBy(c => c.id).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // Unity sends collision messages only when at least one of the two bodies is
                    // non-kinematic; here two kinematic bodies that start to overlap still get
                    // OnCollisionEnter. Unlike Unity, no OnCollisionExit or any Stay message is
                    // ever sent.
                    if (!ra && !rb || ra == rb || !a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Tell(a, "OnTriggerEnter", b);
                        Tell(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Tell(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Tell(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)))
                if (a && b && (a.isTrigger || b.isTrigger) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Tell(a, "OnTriggerExit", b);
                    Tell(b, "OnTriggerExit", a);
                }
            touching = now;
        }

        static void Tell(Collider collider, string message, object argument)
        {
            if (!collider)
                return;
            var body = collider.attachedRigidbody;
            var targets = new List<GameObject> { collider.gameObject };
            if (body && body.gameObject != collider.gameObject)
                targets.Add(body.gameObject);
            foreach (var go in targets)
                foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                    if (b.awoken && go.activeInHierarchy)
                        Engine.Send(b, message, argument);
        }
    }
}
