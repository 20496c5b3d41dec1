// Stand-in for the Unity engine's GameObject: a named node of the scene with a Transform and a list of
// components, an active flag (activeSelf / activeInHierarchy), component look-ups, SendMessage and
// GameObject.Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal bool keptOnLoad;
        internal bool isPrefabRoot;
        bool activeFlag = true;

        public GameObject(string name) : this(name, null) { }

        // A RectTransform among the types makes the object's transform a RectTransform.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Runtime.RegisterObject(this);
            bool rect = components != null && Array.Exists(components, t => t != null && typeof(RectTransform).IsAssignableFrom(t));
            transformComponent = rect ? new RectTransform() : new Transform();
            AttachComponent(transformComponent);
            if (components != null)
                foreach (Type t in components)
                    if (t != null && !typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform => transformComponent;
        public bool activeSelf => activeFlag;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformComponent; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeFlag) return false;
                return !destroyed;
            }
        }

        // An asset (a prefab made by Host.Prefab, or anything under one) never gets life-cycle calls.
        internal bool IsAsset => transformComponent.root.gameObject.isPrefabRoot;
        internal bool IsLive => !destroyed && !IsAsset;

        public void SetActive(bool value)
        {
            if (activeFlag == value || destroyed) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            if (was != activeInHierarchy && !IsAsset) Runtime.ActivationChanged(this, !was);
        }

        // Obsolete Unity 3 API: sets the flag on the object and every descendant.
        public void SetActiveRecursively(bool state)
        {
            SetActive(state);
            foreach (Transform child in transformComponent.children.ToArray()) child.gameObject.SetActiveRecursively(state);
        }

        // This object and every descendant, parents before children.
        internal List<GameObject> Subtree()
        {
            List<GameObject> list = new List<GameObject> { this };
            foreach (Transform child in transformComponent.children) list.AddRange(child.gameObject.Subtree());
            return list;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (destroyed) throw new UnityException("The GameObject '" + name + "' has been destroyed but you are still trying to access it.");
            if (typeof(RectTransform).IsAssignableFrom(componentType) && !(transformComponent is RectTransform))
                transformComponent.ReplaceWith(new RectTransform());
            if (typeof(Transform).IsAssignableFrom(componentType)) return transformComponent;
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
                throw new ArgumentException("AddComponent: '" + componentType.Name + "' is not a component type that can be added");
            Component c = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(c);
            Runtime.ComponentAdded(c);
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.Attach(this);
            components.Add(c);
            Runtime.RegisterComponent(c);
        }

        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);
        public T[] GetComponents<T>() => Cast<T>(components.FindAll(c => c is T));
        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)InTree(typeof(T), includeInactive).Find(c => true);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Cast<T>(InTree(typeof(T), includeInactive));

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transformComponent; t != null; t = t.parentTransform)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        static T[] Cast<T>(List<Component> found) => found.ConvertAll(c => (T)(object)c).ToArray();

        // Components of this object and its descendants, parents first; inactive objects only if asked.
        List<Component> InTree(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            if (includeInactive || activeInHierarchy) Collect(this, type, includeInactive, found);
            return found;
        }

        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeFlag) return;
            found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
            foreach (Transform child in go.transformComponent.children) Collect(child.gameObject, type, includeInactive, found);
        }

        // Calls the named method on every MonoBehaviour of this object (any access level); the method may
        // take the argument or nothing. Not delivered to inactive objects, like Unity.
        public void SendMessage(string methodName, object value = null)
        {
            if (activeInHierarchy && !Runtime.SendToBehaviours(this, methodName, value))
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Active scene objects only; "a/b" walks from a root object down to its child b.
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] path = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in Runtime.LiveObjects())
            {
                if (go.name != path[0] || !go.activeInHierarchy) continue;
                if (path.Length == 1) return go;
                if (go.transformComponent.parentTransform != null) continue;
                Transform t = go.transformComponent.Find(path[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }
}
