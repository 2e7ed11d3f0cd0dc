// Stand-in for UnityEngine's trigger physics: colliders as boxes turned with their transform;
// each fixed step, two colliders whose world boxes overlap get OnTriggerEnter once, and OnTriggerExit when they part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // The collider's box in its own space.
        internal abstract void LocalBox(out Vector3 center, out Vector3 size);

        /// <summary>
        /// The world box is the axis-aligned bound of the turned corners, so a turned box overlaps
        /// more than Unity's oriented box would.
        /// </summary>
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 center, size;
            LocalBox(out center, out size);
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++) {
                Vector3 corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 p = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }

        internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    // Upright capsule (along Y).
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        /// <summary>
        /// A capsule is handled as its bounding box, so its corners trigger contacts that Unity's
        /// rounded capsule would not.
        /// </summary>
        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2);
        }
    }

    public static class Physics
    {
        internal static void Step(HashSet<(Collider, Collider)> before, out HashSet<(Collider, Collider)> now)
        {
            List<Collider> live = Host.colliders.FindAll(c => c.Live);
            Vector3[] min = new Vector3[live.Count], max = new Vector3[live.Count];
            for (int i = 0; i < live.Count; i++) live[i].WorldBox(out min[i], out max[i]);
            now = new HashSet<(Collider, Collider)>();
            // No isTrigger flag or Rigidbody is checked, unlike Unity, where trigger messages need
            // a trigger collider and a Rigidbody.
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject
                        && min[i].x < max[j].x && max[i].x > min[j].x
                        && min[i].y < max[j].y && max[i].y > min[j].y
                        && min[i].z < max[j].z && max[i].z > min[j].z)
                        now.Add((live[i], live[j]));
            foreach ((Collider a, Collider b) in now)
                if (!before.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Message("OnTriggerEnter", a, b);
            foreach ((Collider a, Collider b) in before)
                if (!now.Contains((a, b)) && a.Live && b.Live) Message("OnTriggerExit", a, b);
        }

        // A contact found in the step reaches both objects while they are active, even if a collider is turned off meanwhile.
        static void Message(string message, Collider a, Collider b)
        {
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>())
                if (m.live && b.gameObject.activeInHierarchy) Host.Send(m, message, b);
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>())
                if (m.live && a.gameObject.activeInHierarchy) Host.Send(m, message, a);
        }
    }
}
