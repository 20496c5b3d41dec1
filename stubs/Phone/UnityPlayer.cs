// Stand-in for the phone's com.unity3d.player.UnityPlayer (Unity's Android activity class): the current
// activity (with its package manager) and UnitySendMessage, which the Java side uses to call back into
// the game. Also android.app.Activity and android.content.pm.PackageManager.
using UnityEngine;

namespace Phone
{
    public static class UnityPlayer
    {
        public static Activity currentActivity { get; } = new Activity();

        // The message comes back asynchronously: at the start of the next frame it is delivered as
        // GameObject.Find(gameObjectName).SendMessage(methodName, message).
        public static void UnitySendMessage(string gameObjectName, string methodName, string message) => Runtime.Post(() =>
        {
            GameObject target = GameObject.Find(gameObjectName);
            if (target == null) Debug.Log("SendMessage: object " + gameObjectName + " not found!");
            else target.SendMessage(methodName, message);
        });
    }

    public sealed class Activity
    {
        readonly PackageManager packageManager = new PackageManager();

        public PackageManager getPackageManager() => packageManager;
    }

    public sealed class PackageManager
    {
        // No other app is installed on this phone.
        public object getLaunchIntentForPackage(string packageName) => null;
    }
}
