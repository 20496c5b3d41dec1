// Stand-in for the Unity engine's Input: touches (Touch, TouchPhase), keys (KeyCode) and the mouse,
// which mirrors finger 0. Everything is fed by Host.Touch / Host.Key and applied at the start of a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public sealed class Input
    {
        // Per finger, the events still to apply (one a frame), in the order the fingers were first queued.
        static readonly List<KeyValuePair<int, Queue<Touch>>> queued = new List<KeyValuePair<int, Queue<Touch>>>();
        static readonly List<Touch> current = new List<Touch>();
        static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static Vector3 mouse;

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
            current.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < current.Count; i++)
                current[i] = new Touch { fingerId = current[i].fingerId, position = current[i].position, phase = TouchPhase.Stationary };
            foreach (KeyValuePair<int, Queue<Touch>> q in queued.ToArray())
            {
                Touch e = q.Value.Dequeue();
                if (q.Value.Count == 0) queued.Remove(q);
                int index = current.FindIndex(t => t.fingerId == e.fingerId);
                if (index >= 0)
                {
                    e.deltaPosition = e.position - current[index].position;
                    current[index] = e;
                }
                else current.Add(e);
                if (e.fingerId == 0) mouse = e.position;
            }
            keysUp = keysDown;
            keysDown = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            queued.Clear();
            current.Clear();
            pendingKeys.Clear();
            keysDown = new HashSet<KeyCode>();
            keysUp = new HashSet<KeyCode>();
            mouse = Vector3.zero;
        }

        public static int touchCount => current.Count;
        public static Touch[] touches => current.ToArray();

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= current.Count) throw new UnityException("Index out of bounds.");
            return current[index];
        }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        public static Vector3 mousePosition => mouse;

        static TouchPhase? FingerZero => current.Exists(t => t.fingerId == 0) ? current.Find(t => t.fingerId == 0).phase : (TouchPhase?)null;

        public static bool GetMouseButtonDown(int button) => button == 0 && FingerZero == TouchPhase.Began;
        public static bool GetMouseButton(int button) => button == 0 && FingerZero != null && FingerZero != TouchPhase.Ended && FingerZero != TouchPhase.Canceled;
        public static bool GetMouseButtonUp(int button) => button == 0 && (FingerZero == TouchPhase.Ended || FingerZero == TouchPhase.Canceled);
    }
}
