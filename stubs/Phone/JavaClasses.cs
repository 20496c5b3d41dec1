// Stand-in for the phone's Java class path: the registry that maps the Java class names the game
// reaches through AndroidJavaClass / AndroidJavaObject to the C# stand-ins in this folder.
using System;
using System.Collections.Generic;

namespace Phone
{
    internal static class JavaClasses
    {
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
        {
            { "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
            { "com.bazaar.purchase.BuyActivity", typeof(BuyActivity) },
            { "ir.adad.client.AdadUnityPlugin", typeof(AdadUnityPlugin) },
            { "jp.ne.donuts.uniclipboard.Clipboard", typeof(Clipboard) },
            { "com.mtz.nativecode.AndroidNative", typeof(AndroidNative) },
            { "android.app.Activity", typeof(Activity) },
            { "android.content.pm.PackageManager", typeof(PackageManager) },
        };

        internal static Type Find(string className)
        {
            Type t;
            return className != null && classes.TryGetValue(className, out t) ? t : null;
        }

        internal static string NameOf(Type type)
        {
            foreach (KeyValuePair<string, Type> entry in classes) if (entry.Value == type) return entry.Key;
            return type.FullName;
        }

        // Back to a freshly started phone.
        internal static void ResetAll()
        {
            BuyActivity.ResetState();
            AdadUnityPlugin.ResetState();
            Clipboard.ResetState();
            AndroidNative.ResetState();
        }
    }
}
