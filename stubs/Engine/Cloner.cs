// Stand-in for the Unity engine's Instantiate: copies a whole GameObject tree with its components the
// way Unity's serializer does. Each component of the copy is created fresh (so field initialisers run),
// then its serialized fields are copied: for the game's scripts the public and [SerializeField] fields,
// for the engine's own components their state. A reference to an object inside the copied tree points
// to its copy; arrays, List<T> and [Serializable] classes are copied deep. Awake/OnEnable run only once
// the whole copy exists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            List<Component[]> pairs = new List<Component[]>();
            Runtime.BeginDefer();
            try
            {
                Transform t = CloneTree(source.transform, null, map, pairs);
                t.name = source.name + "(Clone)";
                pairs.ForEach(pair => CopyFields(pair[0], pair[1], map));
                t.localPosition = source.transform.position;
                t.localRotation = source.transform.rotation;
                t.localScale = source.transform.lossyScale;
                pairs.ForEach(pair => Runtime.ComponentAdded(pair[1]));
            }
            finally
            {
                Runtime.EndDefer();
            }
            return (Object)map[original];
        }

        static Transform CloneTree(Transform source, Transform parent, Dictionary<object, object> map, List<Component[]> pairs)
        {
            GameObject from = source.gameObject;
            GameObject go = source is RectTransform ? new GameObject(from.name, typeof(RectTransform)) : new GameObject(from.name);
            go.SetActive(from.activeSelf);
            map[from] = go;
            map[source] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.CopyLocalFrom(source);
            foreach (Component c in from.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachComponent(copy);
                map[c] = copy;
                pairs.Add(new[] { c, copy });
            }
            foreach (Transform child in source.children) CloneTree(child, go.transform, map, pairs);
            return go.transform;
        }

        // Fields the engine keeps for itself (identity, owner, hierarchy, life-cycle state) are never copied.
        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(target, CloneValue(f.GetValue(source), map));
            }
        }

        // The engine's own classes keep all their state (except [NonSerialized] runtime fields); the game's
        // classes keep what Unity serializes: public or [SerializeField] fields of a serializable type.
        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (f.DeclaringType.Assembly == engine) return true;
            return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            Type t = value.GetType();
            // A listener whose target is in the copied tree calls the copy, as Unity's persistent calls do.
            if (value is Delegate d && d.Target != null && map.TryGetValue(d.Target, out object target)) return Delegate.CreateDelegate(t, target, d.Method);
            if (value is Object || t.IsValueType || value is string || value is Delegate) return value;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                map[value] = copy;
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                map[value] = copy;
                foreach (object item in (IList)value) copy.Add(CloneValue(item, map));
                return copy;
            }
            if (t.Assembly == engine || t.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(t, true);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
