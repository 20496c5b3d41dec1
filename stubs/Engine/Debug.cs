// Stand-in for the Unity engine's Debug class: every log line goes through Host output (warnings and
// errors are marked as such).
using System;
using System.Globalization;

namespace UnityEngine
{
    public sealed class Debug
    {
        public static bool isDebugBuild => Host.DebugBuild;

        static string Text(object message) =>
            message == null ? "Null" : message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString();

        public static void Log(object message) => Host.Print(Text(message));
        public static void Log(object message, Object context) => Host.Print(Text(message));
        public static void LogWarning(object message) => Host.Print("Warning: " + Text(message));
        public static void LogWarning(object message, Object context) => Host.Print("Warning: " + Text(message));
        public static void LogError(object message) => Host.Print("Error: " + Text(message));
        public static void LogError(object message, Object context) => Host.Print("Error: " + Text(message));
        public static void LogFormat(string format, params object[] args) => Host.Print(string.Format(CultureInfo.InvariantCulture, format, args));
    }
}
