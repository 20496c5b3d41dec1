// Stand-in for the Unity engine's audio: AudioClip (a name and a length), AudioSource (keeps clip,
// volume, loop... and whether it is playing: a non-looping clip stops once its length has passed, in
// real time) and Audio.AudioMixer (keeps the values set). Nothing is heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool playOnAwake = true;
        [NonSerialized] bool playing;
        [NonSerialized] double startedAt;

        public bool isPlaying
        {
            get
            {
                if (playing && !loop && (clip == null || Time.unscaledTimeD - startedAt >= clip.length)) playing = false;
                return playing;
            }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTimeD;
        }

        public void Stop() => playing = false;

        internal override void EngineEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        internal override void EngineDisable() => Stop();
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        [NonSerialized] readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
