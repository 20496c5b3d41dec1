// Stand-in for the phone's ir.adad.client.AdadUnityPlugin (the Adad ad network's Java plugin). It never
// has an ad: a listener proxy that is given gets onAdFailedToLoad at the start of the next frame. The
// banner's state (created, enabled) is kept for tests to read.
using UnityEngine;

namespace Phone
{
    public sealed class AdadUnityPlugin
    {
        static AdadUnityPlugin instance;

        public static bool BannerCreated { get; private set; }
        public static bool BannerEnabled { get; private set; }

        public static AdadUnityPlugin getInstance() => instance ?? (instance = new AdadUnityPlugin());

        public void initializeAdad(Activity activity) => Debug.Log("Adad: initialized");

        // A created banner shows (empty: no ad comes) until disabled.
        public void createBannerAds(Activity activity, string horizontal, string vertical, AndroidJavaProxy listener)
        {
            BannerCreated = BannerEnabled = true;
            Debug.Log("Adad: banner created at " + horizontal + " " + vertical);
            NoAd(listener);
        }

        public void enableBannerAds()
        {
            BannerEnabled = true;
            Debug.Log("Adad: banner enabled");
        }

        public void disableBannerAds()
        {
            BannerEnabled = false;
            Debug.Log("Adad: banner disabled");
        }

        public void prepareInterstitial(AndroidJavaProxy listener)
        {
            Debug.Log("Adad: interstitial requested");
            NoAd(listener);
        }

        public void showInterstitial(Activity activity) => Debug.Log("Adad: no interstitial ad to show");

        static void NoAd(AndroidJavaProxy listener)
        {
            if (listener != null) Runtime.Post(() => listener.Invoke("onAdFailedToLoad", new object[0]));
        }

        internal static void ResetState()
        {
            instance = null;
            BannerCreated = BannerEnabled = false;
        }
    }
}
