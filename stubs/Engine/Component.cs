// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: what a script attached to a
// GameObject can reach (gameObject, transform, look-ups), the enabled flag, Invoke and
// coroutines. The life-cycle messages (Awake, OnEnable, Start, Update, ...) are found by name through
// reflection, at any access level, and called by the Runtime.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;
        // Life-cycle bookkeeping (never copied by Instantiate).
        internal bool awakened;
        internal bool enableCalled;
        internal int readyFrame;

        internal void Attach(GameObject go) => owner = go;

        internal override bool IsDestroyed => destroyed || (owner != null && owner.destroyed);

        public GameObject gameObject => owner;
        public Transform transform => owner?.transformComponent;

        public override string name
        {
            get => owner == null ? base.name : owner.name;
            set { if (owner == null) base.name = value; else owner.name = value; }
        }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => owner.GetComponentInParent<T>(includeInactive);

        // Whether the component counts as enabled for OnEnable/Start/Update (Behaviour overrides).
        internal virtual bool LifeEnabled => true;

        // Engine-side hooks run at Awake / OnEnable / OnDisable / OnDestroy time.
        internal virtual void EngineAwake() { }
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
        internal virtual void EngineDestroy() { }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Runtime.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && gameObject != null && gameObject.activeInHierarchy;

        internal override bool LifeEnabled => enabledFlag;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void EngineAwake() => Runtime.CallMessage(this, "Awake");
        internal override void EngineEnable() => Runtime.CallMessage(this, "OnEnable");
        internal override void EngineDisable() => Runtime.CallMessage(this, "OnDisable");
        internal override void EngineDestroy() => Runtime.CallMessage(this, "OnDestroy");

        // Calls the named parameterless method after time seconds of scaled time.
        public void Invoke(string methodName, float time) => Runtime.AddInvoke(this, methodName, time);

        // Runs the routine at once up to its first yield, then from the frame loop.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (IsDestroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }
    }
}
