// Stand-in for the Unity engine's animation: legacy Animation / AnimationState / AnimationClip (states
// keep their speed; a playing non-looping state stops after length/|speed| seconds of scaled time),
// Animator (keeps its parameters and current state) and AnimationCurve / Keyframe. Nothing moves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Loop = 2 }

    // A blank placeholder with a length (1 s unless set).
    public sealed class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
    }

    public sealed class AnimationState
    {
        internal float played;
        public AnimationClip clip;
        public string name;
        public float speed = 1f;
        public bool enabled;
        public WrapMode wrapMode;

        public float length => clip == null ? 0f : clip.length;

        internal bool Loops => wrapMode == WrapMode.Loop;
    }

    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name] => states.Find(s => s.name == name);

        public bool isPlaying => states.Exists(s => s.enabled);

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = this[newName];
            if (s == null) states.Add(s = new AnimationState { name = newName });
            s.clip = clip;
            s.wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }

        // Plays the default clip.
        public bool Play()
        {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name);
        }

        // Stops the other states; a state that is not already playing starts from the beginning.
        public bool Play(string animation)
        {
            AnimationState target = this[animation];
            if (target == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in states)
                if (s != target) Halt(s);
            if (!target.enabled)
            {
                Halt(target);
                target.enabled = true;
            }
            return true;
        }

        public bool IsPlaying(string name) => this[name] != null && this[name].enabled;

        public void Stop() => states.ForEach(Halt);

        static void Halt(AnimationState s)
        {
            s.enabled = false;
            s.played = 0f;
        }

        internal void Tick(float deltaTime)
        {
            foreach (AnimationState s in states)
            {
                if (!s.enabled) continue;
                s.played += deltaTime * Math.Abs(s.speed);
                if (!s.Loops && s.played >= s.length) Halt(s);
            }
        }

        internal override void EngineEnable()
        {
            if (playAutomatically && clip != null) Play();
        }
    }

    // Stand-in for an animator controller asset: named states, each playing a clip of some length. The
    // first state is the default one, entered whenever the animator is enabled; a state with a trigger
    // is entered when that trigger is set; a state's end event is the animation event at the end of
    // its clip, sent as a message to the object's scripts.
    public sealed class RuntimeAnimatorController : Object
    {
        internal sealed class State
        {
            public string name, trigger, endEvent;
            public float length;
        }

        internal readonly List<State> states = new List<State>();

        public void AddState(string name, float length, string trigger = null, string endEvent = null)
            => states.Add(new State { name = name, length = length, trigger = trigger, endEvent = endEvent });
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] RuntimeAnimatorController.State state;
        [NonSerialized] float stateTime;
        [NonSerialized] bool ended;

        T Get<T>(string name) => parameters.TryGetValue(name, out object v) && v is T t ? t : default(T);

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => Get<int>(name);

        // A trigger that a controller state waits for enters that state at once; any other stays set.
        public void SetTrigger(string name)
        {
            RuntimeAnimatorController.State target = runtimeAnimatorController?.states.Find(st => st.trigger == name);
            if (target != null) Enter(target);
            else parameters[name] = true;
        }

        void Enter(RuntimeAnimatorController.State target)
        {
            state = target;
            stateTime = 0f;
            ended = false;
        }

        internal override void EngineEnable()
        {
            if (runtimeAnimatorController != null && runtimeAnimatorController.states.Count > 0)
                Enter(runtimeAnimatorController.states[0]);
        }

        internal void Tick(float deltaTime)
        {
            if (state == null || ended || !enabled) return;
            stateTime += deltaTime * speed;
            if (stateTime < state.length) return;
            ended = true;
            if (state.endEvent != null) gameObject.SendMessage(state.endEvent);
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
            Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
        }

        public AnimationCurve() : this(null) { }

        // Clamped at both ends; between two keys a straight line.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                Keyframe a = keys[i], b = keys[i + 1];
                if (time > b.time) continue;
                float span = b.time - a.time, t = span > 0f ? (time - a.time) / span : 1f;
                return a.value + (b.value - a.value) * t;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
