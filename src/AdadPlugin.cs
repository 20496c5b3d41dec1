using UnityEngine;

/// <summary>
/// Start runs Initinalize before the banner call, because every ad method dereferences
/// adadUnityObject and throws while it is still null.
/// </summary>
public class AdadPlugin : MonoBehaviour
{
	private bool isEnabled = true;

	/// <summary>
	/// Awake overwrites this without a check, so the most recently woken instance is the one
	/// returned.
	/// </summary>
	private static AdadPlugin _instance = null;
	public static AdadPlugin Instance
	{
		get { return _instance; }
	}

	public static AndroidJavaObject adadUnityObject;
	public static AndroidJavaObject activity;
	public static AndroidJavaClass pluginClass;
	/// <summary>
	/// Static so the native initialization runs at most once per process, even if several plugin
	/// components are created.
	/// </summary>
	public static bool adadInitialized = false;
    

	void Awake()
	{
		Debug.Log("awake");
		// Keeping the instance resereved
		_instance = this;
	} 

    // Use this for initialization
	void Start ()
	{
		Debug.Log("start");
        Initinalize();
		CreateBannerAds(new AdListener());
	}

	// Initialize Adad plugin
	public void Initinalize()
	{	
		if(!adadInitialized)
		{
			AndroidJavaClass clsUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity= clsUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			pluginClass = new AndroidJavaClass ("ir.adad.client.AdadUnityPlugin");

			if(pluginClass != null)
			{
				// Get an instance to the adadUnityPlugin
				adadUnityObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance");
				adadUnityObject.Call ("initializeAdad", activity);
				// Plugin is initialized
				adadInitialized = true;
			}
		}
	}

	// Create Banner Ad
	public void CreateBannerAds (AdListener listener)
	{
        
		// The banner goes to the horizontal centre at the bottom of the screen, and its events go
		// to the supplied listener.
		adadUnityObject.Call ("createBannerAds", activity,"center","bottom",listener);
	}

	// Disable banner ad
	public void DisableBannerAds ()
	{
		adadUnityObject.Call ("disableBannerAds");
	
	}

	// Enable (or show) banner ad
	public void EnableBannerAds ()
	{
		adadUnityObject.Call ("enableBannerAds");

	}

	//Request to prepare Interstitial
	public void PrepareInterstitial()
	{
		adadUnityObject.Call ("prepareInterstitial", new InterstitialAdListener());

	}

	//Request to show interstitial
	public void ShowInterstitial ()
	{
		adadUnityObject.Call ("showInterstitial", activity);

	}
}
