// Stand-in for the Unity engine (UnityEngine): plain physics. Axis-aligned boxes, rigidbodies moved
// by their velocity, trigger and collision messages, Raycast, OverlapSphere and the layer matrix.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box stays aligned to the world axes and ignores the transform's rotation, unlike
        /// Unity's BoxCollider, which turns with its object.
        /// </summary>
        internal override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 extents = Vector3.Scale(size, scale) * 0.5f;
                return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(extents.x), Mathf.Abs(extents.y), Mathf.Abs(extents.z)));
            }
        }
    }

    internal struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 extents) { this.center = center; this.extents = extents; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public bool Intersects(Bounds o) =>
            min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;

        public bool Contains(Vector3 p) =>
            p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

        public Vector3 ClosestPoint(Vector3 p) =>
            new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
    }

    /// <summary>
    /// Only velocity moves the body here, with no gravity, mass, drag or forces, although Unity's
    /// Rigidbody uses gravity by default.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        private static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
            else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
        }

        private static List<Collider> Live() =>
            Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()).Where(c => c.Live).ToList();

        // A pair touches when its boxes overlap before or after the bodies move, so a fast body
        // that a script puts back each frame still meets what it passes.
        internal static void Step(float dt)
        {
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            Overlaps(now);
            foreach (GameObject go in Engine.objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody rb)
                    rb.position += rb.velocity * dt;
            Overlaps(now);


            // Solid contacts yield only OnCollisionEnter here, whereas Unity also sends
            // OnCollisionStay and OnCollisionExit.
            List<(Collider, Collider, string)> messages = new List<(Collider, Collider, string)>();
            foreach ((Collider a, Collider b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger, was = touching.Contains((a, b));
                if (trigger) messages.Add((a, b, was ? "OnTriggerStay" : "OnTriggerEnter"));
                else if (!was) messages.Add((a, b, "OnCollisionEnter"));
            }
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && a.Live && b.Live && (a.isTrigger || b.isTrigger)) messages.Add((a, b, "OnTriggerExit"));
            touching = now;

            foreach ((Collider a, Collider b, string message) in messages)
            {
                if (message == "OnCollisionEnter")
                {
                    if (a.Live && b.Live) Engine.SendToObject(a.gameObject, message, new Collision { collider = b });
                    if (a.Live && b.Live) Engine.SendToObject(b.gameObject, message, new Collision { collider = a });
                    continue;
                }
                if (!a.destroyed && !b.destroyed) Engine.SendToObject(a.gameObject, message, b);
                if (!a.destroyed && !b.destroyed) Engine.SendToObject(b.gameObject, message, a);
            }
        }

        private static void Overlaps(HashSet<(Collider, Collider)> now)
        {
            List<Collider> colliders = Live();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    if (ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            bool hit = false;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                if (Slab(origin, dir, b, out float distance) && distance <= best)
                {
                    best = distance;
                    hit = true;
                    hitInfo = new RaycastHit { point = origin + dir * distance, distance = distance, collider = c };
                }
            }
            return hit;
        }

        private static bool Slab(Vector3 o, Vector3 d, Bounds b, out float distance)
        {
            float near = 0, far = float.MaxValue;
            float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(dir[i]) < 1e-8f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0) =>
            Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (c.bounds.ClosestPoint(position) - position).magnitude <= radius).ToArray();
    }
}
