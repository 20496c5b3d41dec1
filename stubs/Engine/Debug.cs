// Stand-in for the Unity engine's Debug class: every log line goes through Host output (warnings and
// errors are marked as such).
using System;
using System.Globalization;

namespace UnityEngine
{
    public sealed class Debug
    {
        // The stand-in runs as a release build.
        public static bool isDebugBuild => false;

        static string Text(object message) =>
            message == null ? "Null" : message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString();

        public static void Log(object message) => Host.Print(Text(message));
        public static void Log(object message, Object context) => Host.Print(Text(message));
        public static void LogWarning(object message) => Host.Print("Warning: " + Text(message));
        public static void LogWarning(object message, Object context) => Host.Print("Warning: " + Text(message));
        public static void LogError(object message) => Host.Print("Error: " + Text(message));
    }
}
