// Stand-in for the Unity engine: no physics engine, only boxes, falling bodies, contacts and casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a world box for each enabled box collider on an active object, moves rigid bodies once
    /// per Step, and turns overlaps that involve a body into Enter, Stay and Exit messages; casts
    /// and box checks read the boxes saved by the last Step. Unlike Unity, there is no mass, drag,
    /// friction or collider shape other than a box.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The world box where the last physics step saw it; queries use this.
        internal Vector3 min, max;
    }

    // Its world box is the axis-aligned bounds of the turned box.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal void World(out Vector3 low, out Vector3 high)
        {
            Quaternion rotation = transform.rotation;
            Vector3 middle = transform.position + rotation * center;
            Vector3 extent = Abs(rotation * new Vector3(size.x / 2, 0, 0)) + Abs(rotation * new Vector3(0, size.y / 2, 0)) + Abs(rotation * new Vector3(0, 0, size.z / 2));
            low = middle - extent;
            high = middle + extent;
        }

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        internal Vector3 force;

        public void AddForce(Vector3 force) => this.force += force;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    }

    public class Collision
    {
        internal Collision(Collider other) { gameObject = other.gameObject; }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Live() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();

        static bool Overlap(Vector3 aLow, Vector3 aHigh, Vector3 bLow, Vector3 bHigh, float margin)
        {
            for (int i = 0; i < 3; i++)
            {
                if (aLow[i] >= bHigh[i] + margin || bLow[i] >= aHigh[i] + margin)
                {
                    return false;
                }
            }
            return true;
        }

        // Moves the bodies (mass 1) by their forces and gravity, lands them on what they come down onto, then sends contacts.
        internal static void Step()
        {
            List<BoxCollider> live = Live();
            foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                Vector3 force = body.force;
                body.force = Vector3.zero;
                if (body.isKinematic)
                {
                    continue;
                }
                body.velocity += (force + new Vector3(0, -9.81f, 0)) * Time.deltaTime;
                BoxCollider box = body.GetComponent<BoxCollider>();
                Vector3 low, high, otherLow, otherHigh;
                float middle = 0;
                if (box != null)
                {
                    box.World(out low, out high);
                    middle = (low.y + high.y) / 2;
                }
                body.transform.position += body.velocity * Time.deltaTime;
                // A body is only lifted onto the top of what it comes down onto; unlike Unity,
                // nothing pushes it out sideways or from below.
                if (box == null || !box.enabled || body.velocity.y > 0)
                {
                    continue;
                }
                foreach (BoxCollider other in live.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                {
                    box.World(out low, out high);
                    other.World(out otherLow, out otherHigh);
                    if (Overlap(low, high, otherLow, otherHigh, 0) && middle >= otherHigh.y)
                    {
                        body.transform.position += new Vector3(0, otherHigh.y - low.y, 0);
                        body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                    }
                }
            }
            live.ForEach(c => c.World(out c.min, out c.max));

            HashSet<GameObject> bodies = new HashSet<GameObject>(live.Where(c => c.GetComponent<Rigidbody>() != null).Select(c => c.gameObject));
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    BoxCollider a = live[i], b = live[j];
                    if (a.gameObject != b.gameObject && (bodies.Contains(a.gameObject) || bodies.Contains(b.gameObject)) && Overlap(a.min, a.max, b.min, b.max, 0.001f))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var pair in now)
            {
                if (!touching.Contains(pair))
                {
                    Contact(pair, "Enter");
                }
                // Unlike Unity, which also sends OnCollisionStay on every step of a contact, here
                // only pairs that include a trigger get Stay.
                if (pair.Item1.isTrigger || pair.Item2.isTrigger)
                {
                    Contact(pair, "Stay");
                }
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)))
            {
                Contact(pair, "Exit");
            }
            touching = now;
        }

        static void Contact((BoxCollider, BoxCollider) pair, string when)
        {
            bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
            Tell(pair.Item1, pair.Item2, trigger, when);
            Tell(pair.Item2, pair.Item1, trigger, when);
        }

        static void Tell(Collider self, Collider other, bool trigger, string when)
        {
            if (self.gameObject.destroyed)
            {
                return;
            }
            foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(script, trigger ? "OnTrigger" + when : "OnCollision" + when, trigger ? (object)other : new Collision(other));
            }
        }

        // Sweeps a box (a ray when it has no size) to the nearest collider, triggers included, past those it starts in.
        static bool Cast(Vector3 origin, Vector3 halfExtents, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            direction = direction * (1 / direction.magnitude);
            foreach (BoxCollider c in Live())
            {
                Vector3 low = c.min - halfExtents, high = c.max + halfExtents;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= origin[i] > low[i] && origin[i] < high[i];
                    if (Math.Abs(direction[i]) < 1e-6f)
                    {
                        far = origin[i] < low[i] || origin[i] > high[i] ? -1 : far;
                        continue;
                    }
                    float t1 = (low[i] - origin[i]) / direction[i], t2 = (high[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far)
                {
                    maxDistance = near;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Cast(origin, Vector3.zero, direction, out hitInfo, maxDistance);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Cast(ray.origin, Vector3.zero, ray.direction, out hitInfo, float.PositiveInfinity);

        // The box is taken as axis-aligned, whatever its orientation.
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance) => Cast(center, halfExtents, direction, out _, maxDistance);

        public static bool CheckBox(Vector3 center, Vector3 halfExtents) => Live().Any(c => Overlap(c.min, c.max, center - halfExtents, center + halfExtents, 0));
    }
}
