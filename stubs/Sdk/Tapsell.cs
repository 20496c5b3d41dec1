// Stand-in for the Tapsell ad SDK (namespace TapsellSDK): every ad request answers that no ad is
// available (onNoAdAvailable(zoneId) at the start of the next frame); showing an ad prints it.
using System;
using UnityEngine;

namespace TapsellSDK
{
    public class TapsellAd { public string zoneId, adId; }

    public class TapsellShowOptions { }

    public class TapsellAdFinishedResult { public bool completed; }

    public class TapsellError { public string error; }

    public class TapsellNativeBannerResult
    {
        public string zoneId, title, description, callToActionText;
        public Texture2D iconImage, landscapeBannerImage;

        public void onShown() => Debug.Log("Tapsell: native banner of zone " + zoneId + " shown");
        public void onClicked() => Debug.Log("Tapsell: native banner of zone " + zoneId + " clicked");
    }

    public class Tapsell
    {
        public static void initialize(string key) => Debug.Log("Tapsell: initialized");

        public static void requestAd(string zoneId, bool cached, Action<TapsellAd> onAdAvailable, Action<string> onNoAdAvailable,
            Action<TapsellError> onError, Action<string> onNoNetwork, Action<TapsellAd> onExpiring) => NoAd("ad", zoneId, onNoAdAvailable);

        public static void requestNativeBannerAd(MonoBehaviour context, string zoneId, Action<TapsellNativeBannerResult> onRequestFilled,
            Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork) => NoAd("native banner", zoneId, onNoAdAvailable);

        public static void showAd(TapsellAd ad, TapsellShowOptions options) => Debug.Log("Tapsell: showAd " + (ad == null ? "(no ad)" : ad.zoneId + "/" + ad.adId));

        // No ad is ever shown, so the listener is never called.
        public static void setRewardListener(Action<TapsellAdFinishedResult> listener) { }

        static void NoAd(string what, string zoneId, Action<string> onNoAdAvailable)
        {
            Debug.Log("Tapsell: " + what + " requested for zone " + zoneId + ": no ad available");
            if (onNoAdAvailable != null) Runtime.Post(() => onNoAdAvailable(zoneId));
        }
    }
}
