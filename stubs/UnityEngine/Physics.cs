// Stand-in for Unity's physics, kept plain: box colliders at their transforms (scale not applied),
// the nearest hit of a ray, and OnTriggerEnter when a trigger first overlaps another collider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        internal static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        static List<BoxCollider> Colliders()
        {
            var list = new List<BoxCollider>();
            // Only box colliders are found here; Unity's raycasts and trigger events also include
            // sphere, capsule, mesh and other colliders.
            foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider>())
                if (c.enabled) list.Add(c);
            return list;
        }

        /// <summary>The nearest collider the ray enters; one that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            direction = direction * (1f / direction.magnitude);
            float best = maxDistance;
            foreach (BoxCollider box in Colliders())
            {
                Quaternion inverse = Quaternion.Inverse(box.transform.rotation);
                Vector3 o = inverse * (origin - box.transform.position), d = inverse * direction;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                    float half = (axis == 0 ? box.size.x : axis == 1 ? box.size.y : box.size.z) / 2f;
                    if (Math.Abs(da) < 1e-8f)
                    {
                        if (Math.Abs(oa) > half) far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (-half - oa) / da, t2 = (half - oa) / da;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near < 0f || near > far || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = box };
            }
            return hitInfo.collider != null;
        }

        static void Bounds(BoxCollider box, out Vector3 min, out Vector3 max)
        {
            Quaternion r = box.transform.rotation;
            Vector3 c = box.transform.position;
            Vector3 ax = r * new Vector3(box.size.x / 2f, 0f, 0f), ay = r * new Vector3(0f, box.size.y / 2f, 0f), az = r * new Vector3(0f, 0f, box.size.z / 2f);
            // Overlap is tested on the world-axis box around each rotated box, so rotated boxes
            // can touch here where Unity, which tests their true shapes, finds no contact.
            var half = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            min = c - half;
            max = c + half;
        }

        /// <summary>Sends OnTriggerEnter to both objects of each pair that began to overlap.</summary>
        internal static void Step()
        {
            List<BoxCollider> all = Colliders();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    BoxCollider a = all[i], b = all[j];
                    // Unity sends trigger messages only when one of the two objects has a
                    // Rigidbody; this stub asks for none, so any trigger overlapping another
                    // collider counts.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    Bounds(a, out Vector3 amin, out Vector3 amax);
                    Bounds(b, out Vector3 bmin, out Vector3 bmax);
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    var pair = new KeyValuePair<Collider, Collider>(a, b);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    foreach (MonoBehaviour m in a.gameObject.components.FindAll(c => c is MonoBehaviour)) m.Send("OnTriggerEnter", b);
                    foreach (MonoBehaviour m in b.gameObject.components.FindAll(c => c is MonoBehaviour)) m.Send("OnTriggerEnter", a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
