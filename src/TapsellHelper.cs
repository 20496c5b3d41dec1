/*
 * The helper holds at most one ad. ShowAd takes it out of ad before the SDK reports anything, so
 * IsAdAvailable is false while it plays. The next request goes out only when the reward listener
 * fires or the ad expires. No ad, an error or no network each clear ad without asking again, so a
 * later RequestAd call has to do that.
 */
using System;
using UnityEngine;
using TapsellSDK;

/// <summary>
/// Keeps one video ad from the ad SDK ready. IsAdAvailable tells whether one is; ShowAd shows it
/// and tells the caller how it ended, then asks for the next one.
/// </summary>
public class TapsellHelper : MonoBehaviour
{
    private static TapsellHelper _instance;
    public static TapsellHelper Instance
    {
        get { return _instance; }
    }

    public string appKey;
    public string zoneID;

    private TapsellAd ad;
    private Action<AdShowResult> showCallback;

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
        Tapsell.initialize(appKey);
        Tapsell.setRewardListener(onAdFinished);
        RequestAd();
    }

    public bool IsAdAvailable
    {
        get { return ad != null; }
    }

    public void RequestAd()
    {
        Tapsell.requestAd(zoneID, false, onAdAvailable, onNoAdAvailable, onError, onNoNetwork, onExpiring);
    }

    public void ShowAd(Action<AdShowResult> callback)
    {
        if (ad == null)
        {
            // Without a ready ad, the caller gets Failed at once, and any callback stored by an
            // earlier show is left in place.
            callback(AdShowResult.Failed);
            return;
        }
        showCallback = callback;
        Tapsell.showAd(ad, new TapsellShowOptions());
        ad = null;
    }

    void onAdFinished(TapsellAdFinishedResult result)
    {
        // The callback is taken and cleared before it runs, so one show answers once. A finish
        // with no pending show only requests a new ad.
        Action<AdShowResult> callback = showCallback;
        showCallback = null;
        if (callback != null)
            callback(result.completed ? AdShowResult.Completed : AdShowResult.CancelledByUser);
        RequestAd();
    }

    void onAdAvailable(TapsellAd result)
    {
        ad = result;
    }

    void onNoAdAvailable(string zoneId)
    {
        Debug.Log("no video ad available in zone " + zoneId);
        ad = null;
    }

    void onError(TapsellError error)
    {
        Debug.Log("video ad error: " + error.error);
        ad = null;
    }

    void onNoNetwork(string zoneId)
    {
        Debug.Log("no network for video ads");
        ad = null;
    }

    void onExpiring(TapsellAd expired)
    {
        // The expired ad is dropped and a fresh one is requested, so IsAdAvailable stays false
        // until it arrives.
        ad = null;
        RequestAd();
    }
}
