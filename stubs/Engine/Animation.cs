// Stand-in for the Unity engine's animation: legacy Animation / AnimationState / AnimationClip (states
// keep time and speed; a playing non-looping state stops after length/|speed| seconds of scaled time),
// Animator (keeps its parameters and current state) and AnimationCurve / Keyframe. Nothing moves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    // A blank placeholder with a length (1 s unless set).
    public sealed class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
        public bool legacy = true;
    }

    public sealed class AnimationState
    {
        internal Animation owner;
        internal float played;
        public AnimationClip clip;
        public string name;
        public float speed = 1f;
        public float time;
        public bool enabled;
        public WrapMode wrapMode;

        public float length => clip == null ? 0f : clip.length;

        public float normalizedTime
        {
            get => length > 0f ? time / length : 0f;
            set => time = value * length;
        }

        internal bool Loops
        {
            get
            {
                WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode;
                return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever;
            }
        }
    }

    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name] => states.Find(s => s.name == name);

        public bool isPlaying => states.Exists(s => s.enabled);

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = this[newName];
            if (s == null) states.Add(s = new AnimationState { name = newName, owner = this });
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
            s.time = s.played = 0f;
        }

        internal void Tick(float deltaTime)
        {
            foreach (AnimationState s in states)
            {
                if (!s.enabled) continue;
                s.time += deltaTime * s.speed;
                s.played += deltaTime * Math.Abs(s.speed);
                if (!s.Loops && s.played >= s.length) Halt(s);
            }
        }

        internal override void EngineEnable()
        {
            if (playAutomatically && clip != null) Play();
        }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;

        public bool IsName(string name) => stateName == name;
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
        [NonSerialized] string currentState;
        [NonSerialized] RuntimeAnimatorController.State state;
        [NonSerialized] float stateTime;
        [NonSerialized] bool ended;

        T Get<T>(string name) => parameters.TryGetValue(name, out object v) && v is T t ? t : default(T);

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => Get<int>(name);
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => Get<float>(name);

        // A trigger that a controller state waits for enters that state at once; any other stays set
        // until ResetTrigger.
        public void SetTrigger(string name)
        {
            RuntimeAnimatorController.State target = runtimeAnimatorController?.states.Find(st => st.trigger == name);
            if (target != null) Enter(target);
            else parameters[name] = true;
        }

        public void ResetTrigger(string name) => parameters[name] = false;

        public void Play(string stateName)
        {
            RuntimeAnimatorController.State target = runtimeAnimatorController?.states.Find(st => st.name == stateName);
            if (target != null) Enter(target);
            else currentState = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { stateName = currentState };

        void Enter(RuntimeAnimatorController.State target)
        {
            state = target;
            currentState = target.name;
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
        public float inTangent;
        public float outTangent;
        internal bool smooth;

        // A key without tangents: the curve runs in straight lines through such keys.
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) => smooth = false;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
            smooth = true;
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

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));

        // Clamped at both ends; between two keys a straight line, or a Hermite curve when both keys have tangents.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                Keyframe a = keys[i], b = keys[i + 1];
                if (time > b.time) continue;
                float span = b.time - a.time, t = span > 0f ? (time - a.time) / span : 1f;
                if (!a.smooth || !b.smooth) return a.value + (b.value - a.value) * t;
                float t2 = t * t, t3 = t2 * t;
                return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * span * a.outTangent
                    + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * span * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
