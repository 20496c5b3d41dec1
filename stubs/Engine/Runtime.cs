// Stand-in for the Unity engine's player loop: the registry of live objects and components, the life
// cycle (Awake / OnEnable / Start / Update / LateUpdate / OnDisable / OnDestroy, found by name through
// reflection), deferred Destroy, Invoke timers, messages and scene loading. Host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal enum FramePhase { Idle, Input, Start, Update, Coroutines, LateUpdate, EndOfFrame, Loading }

    internal static class Runtime
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public long order;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Animation> animations = new List<Animation>();
        static readonly List<Animator> animators = new List<Animator>();
        internal static readonly List<GameObject> prefabs = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        static List<Action> posted = new List<Action>();
        static List<Component> pending;
        static int deferDepth;
        static long invokeOrder;
        static bool loading;

        internal static bool InStep;
        internal static FramePhase Phase = FramePhase.Idle;

        // ---- registry ----

        internal static void RegisterObject(GameObject go) => objects.Add(go);

        internal static void RegisterComponent(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            if (c is Animation a) animations.Add(a);
            if (c is Animator m) animators.Add(m);
        }

        // Live scene objects (not destroyed, not part of a prefab), in creation order.
        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < objects.Count; i++)
                if (!objects[i].destroyed && !objects[i].IsAsset) yield return objects[i];
        }

        static List<GameObject> LiveRoots() => new List<GameObject>(LiveObjects()).FindAll(go => go.transform.parentTransform == null);

        // Components of that type on active scene objects, in creation order.
        internal static List<T> ActiveComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy) found.AddRange(go.GetComponents<T>());
            return found;
        }

        // ---- life cycle ----

        internal static void BeginDefer()
        {
            if (deferDepth++ == 0) pending = new List<Component>();
        }

        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            List<Component> list = pending;
            pending = null;
            foreach (Component c in list) WakeNow(c);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.IsLive && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (deferDepth > 0) pending.Add(c);
            else WakeNow(c);
        }

        // Awake (once), then OnEnable if the component is enabled.
        static void WakeNow(Component c)
        {
            GameObject go = c.gameObject;
            if (c.IsDestroyed || go.IsAsset || !go.activeInHierarchy) return;
            if (!c.awakened)
            {
                c.awakened = true;
                c.EngineAwake();
            }
            if (c.enableCalled || !c.LifeEnabled || c.IsDestroyed || !go.activeInHierarchy) return;
            c.enableCalled = true;
            c.readyFrame = Time.frameCount;
            c.EngineEnable();
        }

        static void Disable(Component c)
        {
            if (!c.enableCalled) return;
            c.enableCalled = false;
            c.EngineDisable();
        }

        internal static void EnabledChanged(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (go == null || b.IsDestroyed || !b.awakened || go.IsAsset || !go.activeInHierarchy) return;
            if (b.enabled) WakeNow(b);
            else Disable(b);
        }

        // The object's activeInHierarchy changed: wake or disable everything under it that follows it.
        internal static void ActivationChanged(GameObject root, bool active)
        {
            foreach (GameObject node in Followers(root, true))
                foreach (Component c in node.components.ToArray())
                {
                    if (active) Wake(c);
                    else
                    {
                        Disable(c);
                        if (c is MonoBehaviour b) Coroutines.StopAll(b);
                    }
                }
        }

        static List<GameObject> Followers(GameObject go, bool isRoot)
        {
            List<GameObject> nodes = new List<GameObject>();
            if (!isRoot && !go.activeSelf) return nodes;
            nodes.Add(go);
            foreach (Transform child in go.transform.children) nodes.AddRange(Followers(child.gameObject, false));
            return nodes;
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.IsDestroyed) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                Disable(c);
                if (c.awakened) c.EngineDestroy();
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        // OnDisable for what was enabled, OnDestroy for what had awoken, then the whole subtree is gone.
        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> nodes = go.Subtree();
            if (!go.IsAsset)
            {
                foreach (GameObject node in nodes)
                    foreach (Component c in node.components.ToArray()) Disable(c);
                foreach (GameObject node in nodes)
                    foreach (Component c in node.components.ToArray())
                        if (c.awakened && !c.IsDestroyed) c.EngineDestroy();
            }
            Transform t = go.transform;
            t.parentTransform?.children.Remove(t);
            t.parentTransform = null;
            foreach (GameObject node in nodes)
            {
                node.destroyed = true;
                node.components.ForEach(Forget);
            }
            prefabs.Remove(go);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (!(c is MonoBehaviour b)) return;
            Coroutines.StopAll(b);
            CancelInvokes(b);
        }

        // ---- reflection messages ----

        // Every method of that name declared by the object's own classes (most derived first).
        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + "::" + name;
            if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
            return methodCache[key] = list.ToArray();
        }

        // The method taking the argument, else the parameterless one.
        internal static MethodInfo FindMessage(Type type, string name, object arg)
        {
            MethodInfo none = null;
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
                if (ps.Length == 0 && none == null) none = m;
            }
            return none;
        }

        static MethodInfo FindParameterless(Type type, string name) => Array.Find(Methods(type, name), m => m.GetParameters().Length == 0);

        // Exceptions from game code are printed with their stack trace and the frame goes on.
        static object Call(object target, MethodInfo m, object arg)
        {
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Host.PrintException(e);
                return null;
            }
        }

        // A parameterless message; returns what the method returned (Start may give an IEnumerator).
        internal static object CallMessage(object target, string name)
        {
            MethodInfo m = FindParameterless(target.GetType(), name);
            return m == null ? null : Call(target, m, null);
        }

        // To every MonoBehaviour of the object, enabled or not; false when none has the method.
        internal static bool SendToBehaviours(GameObject go, string name, object arg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour && !c.IsDestroyed ? FindMessage(c.GetType(), name, arg) : null;
                if (m == null) continue;
                received = true;
                Call(c, m, arg);
            }
            return received;
        }

        internal static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.awakened || b.IsDestroyed || !b.gameObject.activeInHierarchy) continue;
                MethodInfo m = FindMessage(b.GetType(), "OnApplicationPause", paused);
                if (m != null) Call(b, m, paused);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            if (FindParameterless(owner.GetType(), method) == null)
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
            else
                invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.timeD + delay, order = ++invokeOrder });
        }

        internal static void CancelInvokes(MonoBehaviour owner) => invokes.RemoveAll(e => e.owner == (object)owner);

        // Due timers fire in due-time order; they fire on disabled or inactive behaviours too, like Unity.
        static void RunInvokes()
        {
            List<InvokeEntry> due = invokes.FindAll(e => e.due <= Time.timeD + 1E-6);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (InvokeEntry e in due)
            {
                if (!invokes.Remove(e) || e.owner.IsDestroyed) continue;
                CallMessage(e.owner, e.method);
            }
        }

        // ---- the next frame ----

        // Runs at the start of the next frame (messages from the phone, SDK callbacks, OnApplicationPause(false)).
        internal static void Post(Action action) => posted.Add(action);

        static void RunPosted()
        {
            List<Action> now = posted;
            posted = new List<Action>();
            foreach (Action a in now)
            {
                try { a(); }
                catch (Exception e) { Host.PrintException(e); }
            }
        }

        // ---- scenes ----

        internal static void RequestLoad(string name, bool additive)
        {
            if (name == null || !scenes.ContainsKey(name))
            {
                Host.Print("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
            if (!InStep && !loading) ProcessLoads();
        }

        static void ProcessLoads()
        {
            FramePhase before = Phase;
            loading = true;
            Phase = FramePhase.Loading;
            try
            {
                while (pendingLoads.Count > 0)
                {
                    KeyValuePair<string, bool> load = pendingLoads[0];
                    pendingLoads.RemoveAt(0);
                    if (!load.Value)
                    {
                        foreach (GameObject root in LiveRoots())
                            if (!root.keptOnLoad) DestroyNow(root);
                        Application.levelName = load.Key;
                    }
                    BeginDefer();
                    try { scenes[load.Key](); }
                    catch (Exception e) { Host.PrintException(e); }
                    finally
                    {
                        Host.Print("Loaded scene: " + load.Key + (load.Value ? " (additive)" : ""));
                        EndDefer();
                    }
                }
            }
            finally
            {
                loading = false;
                Phase = before;
            }
        }

        // Builds objects with Awake/OnEnable held back until the builder returns.
        internal static void Build(Action build)
        {
            BeginDefer();
            try { build(); }
            finally { EndDefer(); }
        }

        // ---- the frame ----

        internal static void Step(float frameTime)
        {
            if (InStep) throw new InvalidOperationException("Host.Step was called from inside a frame.");
            InStep = true;
            try
            {
                Time.Advance(frameTime);
                Phase = FramePhase.Input;
                ProcessDestroys();
                Input.BeginFrame();
                RunPosted();

                Phase = FramePhase.Start;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.started || !b.enableCalled || b.IsDestroyed || b.readyFrame >= Time.frameCount) continue;
                    b.started = true;
                    if (CallMessage(b, "Start") is IEnumerator routine && !b.IsDestroyed && b.gameObject.activeInHierarchy)
                        Coroutines.Start(b, routine);
                }

                Phase = FramePhase.Update;
                RunUpdate("Update");

                Phase = FramePhase.Coroutines;
                Coroutines.RunFrame();
                RunInvokes();
                foreach (Animation a in animations.ToArray())
                    if (a.enableCalled && !a.IsDestroyed) a.Tick(Time.deltaTime);
                foreach (Animator m in animators.ToArray())
                    if (m.enableCalled && !m.IsDestroyed && m.gameObject.activeInHierarchy) m.Tick(Time.deltaTime);

                Phase = FramePhase.LateUpdate;
                RunUpdate("LateUpdate");
                Physics.CheckTriggers();

                Phase = FramePhase.EndOfFrame;
                Coroutines.RunEndOfFrame();
                ProcessDestroys();
                ProcessLoads();
                objects.RemoveAll(o => o.destroyed);
                behaviours.RemoveAll(b => b.IsDestroyed);
                animations.RemoveAll(a => a.IsDestroyed);
                animators.RemoveAll(m => m.IsDestroyed);
            }
            finally
            {
                InStep = false;
                Phase = FramePhase.Idle;
            }
        }

        // Started, enabled behaviours on active objects, in creation order (those added meanwhile wait).
        static void RunUpdate(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started || !b.enableCalled || b.IsDestroyed) continue;
                MethodInfo m = FindParameterless(b.GetType(), message);
                if (m != null) Call(b, m, null);
            }
        }

        // Destroys every object (live ones with OnDisable/OnDestroy) and forgets all pending work.
        internal static void Reset()
        {
            for (int pass = 0; pass < 8 && LiveRoots().Count > 0; pass++) LiveRoots().ForEach(DestroyNow);
            foreach (GameObject prefab in prefabs.ToArray()) DestroyNow(prefab);
            objects.ForEach(go => go.destroyed = true);
            objects.Clear();
            behaviours.Clear();
            animations.Clear();
            animators.Clear();
            destroyQueue.Clear();
            posted.Clear();
            pendingLoads.Clear();
            invokes.Clear();
            Coroutines.Clear();
            deferDepth = 0;
            pending = null;
        }
    }
}
