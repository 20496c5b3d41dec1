// Stand-in for the Unity engine's colliders and the bits of physics the game uses: Collider/BoxCollider
// with trigger messages (OnTriggerEnter/OnTriggerExit, checked once a frame between an isTrigger box and
// a box whose object has a Rigidbody), Collider2D/BoxCollider2D with OverlapPoint and an empty
// Rigidbody. No forces, no movement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // World box: the centre through the transform, the size times the (absolute) world scale.
        public Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Abs(transform.lossyScale)));

        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public sealed class Rigidbody : Component { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public virtual Bounds bounds => new Bounds(transform.position + Vector3.Scale(offset, transform.lossyScale), Vector3.zero);

        public virtual bool OverlapPoint(Vector2 point) => false;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        // World box: position + offset * lossyScale, size * lossyScale.
        public override Bounds bounds => new Bounds(base.bounds.center, BoxCollider.Abs(Vector3.Scale(size, transform.lossyScale)));

        public override bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public sealed class Physics
    {
        static readonly Dictionary<long, KeyValuePair<BoxCollider, BoxCollider>> touching = new Dictionary<long, KeyValuePair<BoxCollider, BoxCollider>>();

        static bool HasBody(Collider c) => c.GetComponentInParent<Rigidbody>(true) != null;

        // Once a frame: pairs of an isTrigger box and another box with a Rigidbody that start or stop
        // overlapping get OnTriggerEnter / OnTriggerExit on both objects.
        internal static void CheckTriggers()
        {
            List<BoxCollider> boxes = Runtime.ActiveComponents<BoxCollider>();
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !((a.isTrigger && HasBody(b)) || (b.isTrigger && HasBody(a)))) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    long x = a.GetInstanceID(), y = b.GetInstanceID(), key = x < y ? (x << 32) | y : (y << 32) | x;
                    now.Add(key);
                    if (touching.ContainsKey(key)) continue;
                    touching[key] = new KeyValuePair<BoxCollider, BoxCollider>(a, b);
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
            foreach (long key in new List<long>(touching.Keys))
            {
                if (now.Contains(key)) continue;
                KeyValuePair<BoxCollider, BoxCollider> pair = touching[key];
                touching.Remove(key);
                // A destroyed or deactivated collider leaves without a message, as in Unity.
                if (!Usable(pair.Key) || !Usable(pair.Value)) continue;
                Send(pair.Key, "OnTriggerExit", pair.Value);
                Send(pair.Value, "OnTriggerExit", pair.Key);
            }
        }

        static bool Usable(BoxCollider c) => c != null && c.gameObject.activeInHierarchy;

        // With the other collider as argument, or none when the method takes none.
        static void Send(Collider to, string message, Collider other) => Runtime.SendToBehaviours(to.gameObject, message, other);

        internal static void Reset() => touching.Clear();
    }
}
