// Stand-in for what the Unity player and the phone do around the game: the frame loop, the scene list,
// prefabs, touches and keys, the platform and where log lines go. Not a Unity API: the
// player program and the tests drive the engine stand-in through it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<string> log = new List<string>();
        static string dataPath;

        // Where Debug lines and host messages are printed.
        public static Action<string> Output = Console.WriteLine;

        // Unscaled seconds per frame.
        public static float FrameTime = 1f / 30f;

        // The builder creates that scene's objects and sets their fields.
        public static void RegisterScene(string name, Action build) => Runtime.scenes[name] = build;

        // An asset GameObject: not in the scene, no life-cycle calls on it or anything under it, not found
        // by Find, survives LoadLevel. Instantiate makes live copies of it.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isPrefabRoot = true;
            Runtime.prefabs.Add(go);
            return go;
        }

        // One frame.
        public static void Step() => Runtime.Step(FrameTime);

        // Steps until that much unscaled time has passed.
        public static void Run(float seconds)
        {
            double end = Time.unscaledTimeD + seconds - 1E-6;
            while (Time.unscaledTimeD < end) Step();
        }

        // Queued; applies in the next Step (several for one finger apply one per frame, in order).
        public static void Touch(int fingerId, TouchPhase phase, Vector2 screenPosition) => Input.QueueTouch(fingerId, phase, screenPosition);

        // GetKeyDown(key) is true during the next Step only.
        public static void Key(KeyCode key) => Input.QueueKey(key);

        // Application.persistentDataPath; setting it (re)loads PlayerPrefs from that folder.
        public static string PersistentDataPath
        {
            get => dataPath ?? (dataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData"));
            set
            {
                dataPath = value;
                PlayerPrefs.Load();
            }
        }

        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.Android;

        // Every line printed since Reset.
        public static List<string> Log => log;

        // Live scene objects (active or not), DontDestroyOnLoad ones included, prefabs excluded.
        public static IEnumerable<GameObject> Objects => new List<GameObject>(Runtime.LiveObjects());

        // Builds objects the way a scene builder does: Awake/OnEnable of what the action creates wait
        // until it returns, so it can set their fields first.
        public static void Build(Action build) => Runtime.Build(build);

        // Destroys every live object (OnDisable/OnDestroy run), drops prefabs and all pending work, and
        // puts time, input, platform and the phone/SDK stand-ins back to their start.
        public static void Reset()
        {
            Runtime.Reset();
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            Resources.Reset();
            Application.Reset();
            GUIUtility.systemCopyBuffer = "";
            Platform = RuntimePlatform.Android;
            Phone.JavaClasses.ResetAll();
            OneSignal.ResetState();
            log.Clear();
            PlayerPrefs.Load();
        }

        internal static void Print(string line)
        {
            log.Add(line);
            Output?.Invoke(line);
        }

        internal static void PrintException(Exception e) => Print(e.ToString());
    }
}
