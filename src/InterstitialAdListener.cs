using UnityEngine;

/// <summary>
/// Hears the ad network's answers about an interstitial ad, as AdListener does for banners.
/// </summary>
public class InterstitialAdListener : AndroidJavaProxy
{
	public InterstitialAdListener () : base ("ir.adad.client.InterstitialAdListener")
	{
	}

	void onAdLoaded ()
	{
		Debug.Log ("Interstitial ad loaded");
	}

	void onAdFailedToLoad ()
	{
		Debug.Log ("Interstitial ad failed to load");
	}

	void onMessageReceive (string message)
	{
		Debug.Log ("Message recived: " + message);
	}

	void onRemoveAdsRequested ()
	{
		Debug.Log ("Interstitial ad, remove ads requested");
	}
}
