// Stand-in for the Unity engine's UnityEngine.Object: the base of everything the engine owns. Gives
// names, instance ids, the "fake null" comparison (a destroyed object equals null), Destroy /
// DestroyImmediate / DontDestroyOnLoad and Instantiate.
namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId;

        // Also the creation order of engine objects.
        readonly int instanceId = ++nextInstanceId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        public int GetInstanceID() => instanceId;

        internal virtual bool IsDestroyed => destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsDestroyed;

        public static bool operator ==(Object x, Object y) => IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
        public override int GetHashCode() => instanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // At the end of the current frame (at the start of the next one when no frame runs).
        public static void Destroy(Object obj) => Runtime.QueueDestroy(obj);
        public static void DestroyImmediate(Object obj) => Runtime.DestroyNow(obj);

        // Keeps the object's root through Application.LoadLevel.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original);
    }
}
