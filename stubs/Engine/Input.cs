// Stand-in for the Unity engine's Input: touches (Touch, TouchPhase) and keys (KeyCode). Everything is
// fed by Host.Touch / Host.Key and applied at the start of a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { L = 108 }

    public sealed class Input
    {
        // Per finger, the events still to apply (one a frame), in the order the fingers were first queued.
        static readonly List<KeyValuePair<int, Queue<Touch>>> queued = new List<KeyValuePair<int, Queue<Touch>>>();
        static readonly List<Touch> current = new List<Touch>();
        static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        internal static void QueueTouch(int fingerId, TouchPhase phase, Vector2 position)
        {
            int i = queued.FindIndex(q => q.Key == fingerId);
            if (i < 0) queued.Add(new KeyValuePair<int, Queue<Touch>>(fingerId, new Queue<Touch>()));
            queued[i < 0 ? queued.Count - 1 : i].Value.Enqueue(new Touch { fingerId = fingerId, phase = phase, position = position });
        }

        internal static void QueueKey(KeyCode key) => pendingKeys.Add(key);

        // Lifted fingers go away, held ones become Stationary, then one queued event per finger applies.
        internal static void BeginFrame()
        {
            current.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < current.Count; i++)
                current[i] = new Touch { fingerId = current[i].fingerId, position = current[i].position, phase = TouchPhase.Stationary };
            foreach (KeyValuePair<int, Queue<Touch>> q in queued.ToArray())
            {
                Touch e = q.Value.Dequeue();
                if (q.Value.Count == 0) queued.Remove(q);
                int index = current.FindIndex(t => t.fingerId == e.fingerId);
                if (index >= 0) current[index] = e;
                else current.Add(e);
            }
            keysDown = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            queued.Clear();
            current.Clear();
            pendingKeys.Clear();
            keysDown = new HashSet<KeyCode>();
        }

        public static int touchCount => current.Count;

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= current.Count) throw new UnityException("Index out of bounds.");
            return current[index];
        }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }
}
