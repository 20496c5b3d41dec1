// Stand-in for the Unity engine's Application (scene loading, paths, platform, OpenURL), Time, Screen,
// GUIUtility.systemCopyBuffer and the RuntimePlatform enum.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2, WindowsEditor = 7, Android = 11
    }

    public sealed class Application
    {
        internal static string levelName = "";

        public static bool isPlaying => true;
        public static string loadedLevelName => levelName;
        public static RuntimePlatform platform => Host.Platform;
        public static string persistentDataPath => Host.PersistentDataPath;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;

        // At the end of the current frame (at once outside a frame): unloads every object not kept by
        // DontDestroyOnLoad, then builds the named scene through its registered builder.
        public static void LoadLevel(string name) => Runtime.RequestLoad(name, false);

        public static void LoadLevelAdditive(string name) => Runtime.RequestLoad(name, true);

        // The phone leaves for the browser and comes back: paused now, resumed at the next frame.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            Runtime.SendApplicationPause(true);
            Runtime.Post(() => Runtime.SendApplicationPause(false));
        }

        internal static void Reset()
        {
            levelName = "";
            targetFrameRate = -1;
        }
    }

    public sealed class Time
    {
        internal static double timeD;
        internal static double unscaledTimeD;
        static float scale = 1f;

        public static float time => (float)timeD;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get => scale;
            set => scale = Math.Max(0f, value);
        }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * scale;
            timeD += deltaTime;
            unscaledTimeD += frameTime;
        }

        internal static void Reset()
        {
            timeD = unscaledTimeD = 0;
            scale = 1f;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
        }
    }

    public sealed class Screen
    {
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
    }

    public sealed class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
