// Stand-in for the Unity engine (not rebuilt): 2D physics (plain integration and AABB contacts, no solver).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;            // degrees per second
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float gravityScale = 1f;
        public bool fixedAngle;
        public bool isKinematic;
        Vector2 force;                           // accumulated until the next step
        float torque;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        float Mass { get { return mass > 0.0001f ? mass : 0.0001f; } }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / Mass;
            else this.force += force;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic || fixedAngle) return;
            // An angular impulse is divided by mass here, while Unity divides torque by the body's
            // rotational inertia, so spin rates differ from Unity's for the same call.
            if (mode == ForceMode2D.Impulse) angularVelocity += torque / Mass * Mathf.Rad2Deg;
            else this.torque += torque;
        }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += Physics2D.gravity * gravityScale * dt + force / Mass * dt;
                velocity *= 1f / (1f + drag * dt);
                if (!fixedAngle)
                {
                    angularVelocity += torque / Mass * dt * Mathf.Rad2Deg;
                    angularVelocity *= 1f / (1f + angularDrag * dt);
                }
                Transform t = transform;
                t.position += new Vector3(velocity.x, velocity.y, 0f) * dt;
                if (!fixedAngle && angularVelocity != 0f)
                    t.rotation = Quaternion.Euler(0f, 0f, t.eulerAngles.z + angularVelocity * dt);
            }
            force = Vector2.zero;
            torque = 0f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        /// <summary>World axis-aligned box (rotation ignored). A bare Collider2D is a point.</summary>
        public virtual void GetWorldAABB(out Vector2 min, out Vector2 max)
        {
            Vector2 c = transform.TransformPoint(offset);
            min = c; max = c;
        }

        internal bool Live { get { return this != null && enabled && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        public override void GetWorldAABB(out Vector2 min, out Vector2 max)
        {
            Vector2 c = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y)) * 0.5f;
            min = c - half; max = c + half;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override void GetWorldAABB(out Vector2 min, out Vector2 max)
        {
            Vector2 c = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            min = c - new Vector2(r, r); max = c + new Vector2(r, r);
        }
    }

    /// <summary>What a collision message says about the other collider.</summary>
    public class Collision2D
    {
        public Collider2D collider;         // the other collider
        public Collider2D otherCollider;    // the receiver's own collider
        public GameObject gameObject;
        public Rigidbody2D rigidbody;
        public Transform transform;
        public Vector2 relativeVelocity;
    }

    // 3D types, named by message signatures only.
    public class Collider : Component { public bool isTrigger; }
    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Transform transform;
    }

    public struct LayerMask
    {
        /// <summary>
        /// Only the built-in layer slots are known, so a project-defined layer name gives -1 from
        /// NameToLayer and adds no bit in GetMask, unlike Unity, which reads the project's own
        /// layer names.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.value = intVal; return m; }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < names.Length; i++) if (names[i] != null && names[i] == layerName) return i;
            return -1;
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < names.Length && names[layer] != null ? names[layer] : "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            if (layerNames != null)
                foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // The layer collision matrix: colliders on an ignored pair of layers never touch or send messages.
        static readonly bool[,] ignoredLayers = new bool[32, 32];
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { ignoredLayers[layer1, layer2] = ignoredLayers[layer2, layer1] = ignore; }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredLayers[layer1, layer2]; }

        sealed class Contact
        {
            public Collider2D a, b;
            public bool trigger;
            public GameObject goA, goB;
            public Rigidbody2D rbA, rbB;
            public Transform trA, trB;
        }

        sealed class ContactKey : IEqualityComparer<Contact>
        {
            public bool Equals(Contact x, Contact y)
            {
                return x.trigger == y.trigger &&
                    ((ReferenceEquals(x.a, y.a) && ReferenceEquals(x.b, y.b)) ||
                     (ReferenceEquals(x.a, y.b) && ReferenceEquals(x.b, y.a)));
            }
            public int GetHashCode(Contact c)
            {
                return RuntimeHelpers.GetHashCode(c.a) ^ RuntimeHelpers.GetHashCode(c.b) ^ (c.trigger ? 1 : 0);
            }
        }

        static HashSet<Contact> contacts = new HashSet<Contact>(new ContactKey());

        /// <summary>Forgets every contact of the last step (no Exit is sent).</summary>
        public static void ClearContacts() { contacts.Clear(); }

        static bool Overlap(Vector2 minA, Vector2 maxA, Vector2 minB, Vector2 maxB)
        {
            return minA.x <= maxB.x && minB.x <= maxA.x && minA.y <= maxB.y && minB.y <= maxA.y;
        }

        /// <summary>
        /// Bodies only move and get messages. Overlapping non-trigger colliders are never pushed
        /// apart or bounced, unlike Unity, whose solver resolves each contact.
        /// </summary>
        public static bool Simulate(float step)
        {
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
                if (rb != null && rb.gameObject.activeInHierarchy) rb.Step(step);

            // Collect this step's pairs.
            var live = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) if (c.Live) live.Add(c);
            int n = live.Count;
            var rbs = new Rigidbody2D[n];
            var mins = new Vector2[n];
            var maxs = new Vector2[n];
            for (int i = 0; i < n; i++)
            {
                rbs[i] = live[i].attachedRigidbody;
                if (rbs[i] == null) rbs[i] = null;
                live[i].GetWorldAABB(out mins[i], out maxs[i]);
            }
            var now = new HashSet<Contact>(new ContactKey());
            var order = new List<Contact>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    if (rbs[i] == null && rbs[j] == null) continue;
                    if (ReferenceEquals(rbs[i], rbs[j])) continue;
                    if (ignoredLayers[live[i].gameObject.layer, live[j].gameObject.layer]) continue;
                    if (!Overlap(mins[i], maxs[i], mins[j], maxs[j])) continue;
                    var c = new Contact
                    {
                        a = live[i], b = live[j], trigger = live[i].isTrigger || live[j].isTrigger,
                        goA = live[i].gameObject, goB = live[j].gameObject, rbA = rbs[i], rbB = rbs[j],
                        trA = live[i].transform, trB = live[j].transform,
                    };
                    if (now.Add(c)) order.Add(c);
                }
            var events = new List<KeyValuePair<Contact, string>>();
            foreach (Contact c in order) events.Add(new KeyValuePair<Contact, string>(c, contacts.Contains(c) ? "Stay" : "Enter"));
            foreach (Contact c in contacts) if (!now.Contains(c)) events.Add(new KeyValuePair<Contact, string>(c, "Exit"));
            contacts = now;

            // Then send.
            foreach (var e in events)
            {
                Contact c = e.Key;
                string msg = (c.trigger ? "OnTrigger" : "OnCollision") + e.Value + "2D";
                Deliver(c, msg, c.goA, c.rbA, c.b, c.goB, c.rbB, c.trB, c.a);
                Deliver(c, msg, c.goB, c.rbB, c.a, c.goA, c.rbA, c.trA, c.b);
            }
            return true;
        }

        static void Deliver(Contact c, string msg, GameObject self, Rigidbody2D selfRb,
            Collider2D other, GameObject otherGo, Rigidbody2D otherRb, Transform otherTr, Collider2D selfCol)
        {
            object arg = other;
            if (!c.trigger)
                arg = new Collision2D
                {
                    collider = other, otherCollider = selfCol, gameObject = otherGo, rigidbody = otherRb, transform = otherTr,
                    relativeVelocity = (otherRb != null ? otherRb.velocity : Vector2.zero) - (selfRb != null ? selfRb.velocity : Vector2.zero),
                };
            Send(self, msg, arg);
            if (selfRb != null)
            {
                GameObject rbGo = selfRb.gameObject;
                if (!ReferenceEquals(rbGo, self)) Send(rbGo, msg, arg);
            }
        }

        static void Send(GameObject go, string msg, object arg)
        {
            if (go != null && go.activeInHierarchy)
                go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Enabled colliders of active objects, on a layer in the mask, whose box comes within radius of point.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
        {
            var hits = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // The distance is measured to the collider's axis-aligned box, so a circle
                // collider counts as hit near its box corners, unlike Unity, which tests the real
                // shape.
                c.GetWorldAABB(out Vector2 min, out Vector2 max);
                float dx = Mathf.Max(Mathf.Max(min.x - point.x, point.x - max.x), 0f);
                float dy = Mathf.Max(Mathf.Max(min.y - point.y, point.y - max.y), 0f);
                if (dx * dx + dy * dy <= radius * radius) hits.Add(c);
            }
            return hits.ToArray();
        }
    }
}
