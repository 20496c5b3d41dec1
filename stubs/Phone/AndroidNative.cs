// Stand-in for the phone's com.mtz.nativecode.AndroidNative (the game's own native helper): toast,
// rate, e-mail, share, alarms and the timer service. Each call is printed with its arguments; alarms
// are kept, and GetTimer returns the whole seconds since StartTimerService / ResetTimer.
using System.Collections.Generic;
using UnityEngine;

namespace Phone
{
    public static class AndroidNative
    {
        static readonly Dictionary<int, string> alarms = new Dictionary<int, string>();
        static double timerStart;

        public static IReadOnlyDictionary<int, string> Alarms => alarms;
        public static bool TimerRunning { get; private set; }

        static void Print(string method, params object[] args) =>
            Debug.Log("AndroidNative." + method + "(" + string.Join(", ", System.Array.ConvertAll(args, a => a is string ? "\"" + a + "\"" : a + "")) + ")");

        public static void ShowToast(string text) => Print("ShowToast", text);
        public static void Rate(string link) => Print("Rate", link);
        public static void SendEmail(string to, string subject, string text) => Print("SendEmail", to, subject, text);
        public static void SendAPK(string package) => Print("SendAPK", package);

        public static void SetAlarm(int id, string title, string body, int seconds)
        {
            Print("SetAlarm", id, title, body, seconds);
            alarms[id] = title;
        }

        public static void CancenlAlarm(int id)
        {
            Print("CancenlAlarm", id);
            alarms.Remove(id);
        }

        public static void StartTimerService()
        {
            Print("StartTimerService");
            TimerRunning = true;
            timerStart = Time.unscaledTimeD;
        }

        public static void StopTimerService()
        {
            Print("StopTimerService");
            TimerRunning = false;
        }

        public static void ResetTimer()
        {
            Print("ResetTimer");
            timerStart = Time.unscaledTimeD;
        }

        public static int GetTimer()
        {
            Print("GetTimer");
            return TimerRunning ? (int)(Time.unscaledTimeD - timerStart) : 0;
        }

        internal static void ResetState()
        {
            alarms.Clear();
            TimerRunning = false;
            timerStart = 0;
        }
    }
}
