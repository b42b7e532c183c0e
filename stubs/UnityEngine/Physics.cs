// Stand-in for Unity's physics as geometry only (box colliders, raycasts, overlap spheres, triggers,
// Rigidbody velocity moving its object on fixed steps) and the orthographic Camera. Not Unity's code.
using System;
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

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override bool Box(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 c = transform.position + transform.rotation * Vector3.Scale(scale, center);
            // The box stays aligned to the world axes: rotation moves the center but never turns
            // the extents, whereas Unity's BoxCollider turns with its transform.
            Vector3 half = Vector3.Scale(scale, size) * 0.5f;
            half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
            min = c - half; max = c + half;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders(int layerMask) => Runtime.Objects
            .Where(g => g.activeInHierarchy && ((1 << g.layer) & layerMask) != 0)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);

        static bool Hit(Collider c, Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            if (!c.Box(out Vector3 min, out Vector3 max)) return false;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(dir[i]) < 1e-8f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
                tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
            }
            if (tMax < tMin || tMin < 0 || tMin > maxDistance) return false;
            hit = new RaycastHit { point = origin + dir * tMin, distance = tMin, collider = c };
            return true;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            Vector3 dir = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask).ToList())
                if (Hit(c, origin, dir, maxDistance, out RaycastHit h)) hits.Add(h);
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -1)
            => RaycastAll(origin, direction, maxDistance, layerMask).Length > 0;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
            => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
            => Colliders(layerMask).Where(c => c.Box(out Vector3 min, out Vector3 max)
                && (Vector3.Max(min, Vector3.Min(position, max)) - position).sqrMagnitude <= radius * radius).ToArray();

        static bool Overlap(Collider a, Collider b)
        {
            if (!a.Box(out Vector3 amin, out Vector3 amax) || !b.Box(out Vector3 bmin, out Vector3 bmax)) return false;
            for (int i = 0; i < 3; i++) if (amax[i] < bmin[i] || bmax[i] < amin[i]) return false;
            return true;
        }

        // Fixed step: velocities move their objects, then trigger enter/exit between moving colliders and others.
        internal static void Step(float dt)
        {
            var bodies = Runtime.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList();
            // Velocity only moves the transform here, with no gravity, mass or collision response
            // as Unity's Rigidbody has.
            foreach (Rigidbody rb in bodies) rb.transform.position += rb.linearVelocity * dt;
            var all = Colliders(-1).ToList();
            var now = new HashSet<(Collider, Collider)>();
            // Every overlap counts as a trigger, since colliders have no isTrigger flag, and no
            // OnTriggerStay is sent; Unity sends trigger messages only when a trigger collider is
            // involved and repeats Stay each step.
            foreach (Rigidbody rb in bodies)
                foreach (Collider own in rb.GetComponentsInChildren<Collider>())
                    foreach (Collider other in all)
                        if (other.gameObject != own.gameObject && own.enabled && Overlap(own, other)) now.Add((own, other));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Notify(pair, "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Notify(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Notify((Collider own, Collider other) pair, string message)
        {
            if (pair.own.destroyed || pair.other.destroyed) return;
            for (Transform t = pair.own.transform; t != null; t = t.parent)
                foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>()) Runtime.Send(mb, message, pair.other);
            foreach (MonoBehaviour mb in pair.other.GetComponents<MonoBehaviour>()) Runtime.Send(mb, message, pair.own);
        }

        internal static void Reset() => touching.Clear();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// Always orthographic, and rect is ignored: the ray starts on the camera's plane and
        /// points along forward, while Unity also handles perspective cameras and viewport rects.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 origin = transform.position + transform.right * ((position.x - Screen.width / 2f) * unit)
                + transform.up * ((position.y - Screen.height / 2f) * unit);
            return new Ray(origin, transform.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 d = position - transform.position;
            return new Vector3(Vector3.Dot(d, transform.right) / unit + Screen.width / 2f,
                Vector3.Dot(d, transform.up) / unit + Screen.height / 2f, Vector3.Dot(d, transform.forward));
        }
    }
}
