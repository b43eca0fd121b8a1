// Stand-in for the Unity engine's physics: box colliders as world-aligned boxes around their
// rotated corners, raycasts against them, and after each fixed step the trigger and collision
// messages for pairs that began or stopped overlapping where one side has a Rigidbody.
// There are no dynamics: bodies move only where the scripts put them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] internal bool enabledFlag = true;
        public bool isTrigger;
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual (Vector3 min, Vector3 max) Bounds() => (transform.position, transform.position);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Rotated boxes are tested through the axis-aligned box around their eight corners, so
        /// they hit and overlap over a larger region than in Unity, which tests the oriented box.
        /// </summary>
        internal override (Vector3 min, Vector3 max) Bounds()
        {
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
                var p = transform.TransformPoint(corner);
                for (int k = 0; k < 3; k++) { min[k] = Math.Min(min[k], p[k]); max[k] = Math.Max(max[k], p[k]); }
            }
            return (min, max);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~0;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Live(int mask) =>
            Engine.AllObjects().Where(g => g.activeInHierarchy && ((1 << g.layer) & mask) != 0)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);

        static bool Hit(Ray ray, (Vector3 min, Vector3 max) b, out float dist)
        {
            dist = 0;
            float tmin = 0, tmax = float.MaxValue;
            for (int k = 0; k < 3; k++)
            {
                float o = ray.origin[k], d = ray.direction[k];
                if (Math.Abs(d) < 1e-8f) { if (o < b.min[k] || o > b.max[k]) return false; continue; }
                float t1 = (b.min[k] - o) / d, t2 = (b.max[k] - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            bool inside = Enumerable.Range(0, 3).All(k => ray.origin[k] > b.min[k] && ray.origin[k] < b.max[k]);
            dist = tmin;
            return !inside;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.MaxValue, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Live(layerMask))
                if (Hit(ray, c.Bounds(), out float d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.MaxValue, int layerMask = DefaultRaycastLayers)
        {
            var all = RaycastAll(ray, maxDistance, layerMask);
            hit = all.FirstOrDefault();
            return all.Length > 0;
        }
        public static bool Raycast(Ray ray, float maxDistance = float.MaxValue, int layerMask = DefaultRaycastLayers) => Raycast(ray, out _, maxDistance, layerMask);

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
        {
            for (int k = 0; k < 3; k++) if (a.max[k] <= b.min[k] + 1e-4f || b.max[k] <= a.min[k] + 1e-4f) return false;
            return true;
        }

        internal static void Reset() => contacts.Clear();

        /// <summary>Finds the pairs overlapping now and sends enter and exit messages.</summary>
        internal static void Step()
        {
            var cols = Live(~0).Select(c => (c, b: c.Bounds(), rb: c.attachedRigidbody)).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            // only pairs with a body on one side can meet, so each body is tried against all others
            foreach (var (a, ba, ra) in cols.Where(x => x.rb != null))
                foreach (var (b, bb, rb) in cols)
                {
                    if (a == b || ra == rb || (rb != null && b.id < a.id)) continue;
                    if (Overlap(ba, bb)) now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var p in now.Where(p => !contacts.Contains(p)).ToArray())
            {
                if (!(p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy)) continue;
                if (p.Item1.isTrigger || p.Item2.isTrigger)
                {
                    Message(p.Item1, "OnTriggerEnter", p.Item2);
                    Message(p.Item2, "OnTriggerEnter", p.Item1);
                }
                else
                {
                    Message(p.Item1, "OnCollisionEnter", new Collision { collider = p.Item2 });
                    Message(p.Item2, "OnCollisionEnter", new Collision { collider = p.Item1 });
                }
            }
            // Only trigger pairs get an exit message: OnCollisionExit and the Stay messages are
            // never sent here, unlike Unity.
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToArray())
            {
                // a pair that ended because one side was turned off gets no message, as in the engine
                if (!(p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy && p.Item1.enabled && p.Item2.enabled)) continue;
                if (p.Item1.isTrigger || p.Item2.isTrigger)
                {
                    Message(p.Item1, "OnTriggerExit", p.Item2);
                    Message(p.Item2, "OnTriggerExit", p.Item1);
                }
            }
            contacts = now;
        }

        /// <summary>
        /// Only the collider's own object gets the message here, while Unity also sends it to the
        /// object holding the attached Rigidbody.
        /// </summary>
        static void Message(Collider self, string method, object arg)
        {
            if (!self || !self.gameObject.activeInHierarchy) return;
            foreach (var c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed) Engine.Send(m, method, arg);
        }
    }
}
