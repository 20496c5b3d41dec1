/*
 * Bridges the game to Android native code. One persistent MonoBehaviour forwards toast, email,
 * rating, APK sharing, timer service and alarm requests to static Java methods, and it opens a
 * purchase activity. Purchase results come back as string calls to PurhcaseSucceed or
 * PurhcaseFailed, which hand them on to InAppPurchases. Purchase calls read two fields shared
 * across calls: the string set by SetBase64Key and the last requested SKU. SetBase64Key therefore
 * has to run before any purchase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidBridge : MonoBehaviour
{

	static AndroidBridge _instance = null;
	public static AndroidBridge Instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// Keeps the first instance alive across scene loads and destroys any later copy, so Instance
	/// refers to one object; before any Awake runs it is null.
	/// </summary>
	void Awake ()
	{
		if (_instance == null) {
			_instance = this; 
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy (this.gameObject);
		}
	}

	/// <summary>
	/// Both are passed to every purchase call; lastSku lets SucceedLastPurchase repeat the latest
	/// DoPurchase or DoPurchaseWithCheck request.
	/// </summary>
	string base64;
	string lastSku;

	public void SetBase64Key (string base64Key)
	{
		base64 = base64Key;
	}

	/// <summary>
	/// Splits the result at its first comma, so "abc,xyz" gives "abc" and "xyz" and any later comma
	/// stays in the second part. It then logs the whole string and passes both parts to
	/// InAppPurchases.
	/// </summary>
	public void PurhcaseSucceed (string result)
	{
		int dd = result.IndexOf (",");
		string r1 = result.Substring (0, dd);
		string r2 = result.Substring (dd + 1, result.Length - dd - 1);
		StartCoroutine (ServerAcceptPurchase ());

		Log (result);
		InAppPurchases.Instance.InAppPurchaseDone (r1,r2);
	}

	public IEnumerator ServerAcceptPurchase ()
	{
		yield return new WaitForSeconds (0.1f);
	}

	/// <summary>
	/// The failure string is passed on unchanged.
	/// </summary>
	public void PurhcaseFailed (string result)
	{
		InAppPurchases.Instance.InAppPurchaseFailed (result);
	}

	public void SetDeviceID (string result)
	{
	}



	public void HasApplication (string _result)
	{
	}

	/// <summary>
	/// Each native wrapper below follows the same pattern: it fetches the current activity, then
	/// calls the named static method on the native class with the given arguments; the activity
	/// object is disposed when the using block ends.
	/// </summary>
	public void SendAPK (string package)
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				instance.CallStatic ("SendAPK", package);
			}
		}
	}

	public void Rate (string link)
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				instance.CallStatic ("Rate", link);
			}
		}
	}

	public void ShowToast (string str)
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				
				
				AndroidJavaClass instance = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				instance.CallStatic ("ShowToast", str);
			}
		}
	}

	public void SendEmail (string to, string subject, string text)
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				instance.CallStatic ("SendEmail", to, subject, text);
			}
		}
	}

	public void ResetTimer ()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				instance.CallStatic ("ResetTimer");
			}
		}
	}

	/// <summary>
	/// Nothing is returned here; this only triggers the native call.
	/// </summary>
	public void GetTimer ()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				instance.CallStatic ("GetTimer");
			}
		}
	}

	public void StartTimerService ()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				instance.CallStatic ("StartTimerService");
			}
		}
	}

	public void StopTimerService ()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				instance.CallStatic ("StopTimerService");
			}
		}
	}

	public void SetAlarm (int id, string title, string body, int sec)
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				instance.CallStatic ("SetAlarm", id, title, body, sec);
			}
		}
	}

	public void CancelAlarm (int id)
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				instance.CallStatic ("CancenlAlarm", id);
			}
		}
	}

	/// <summary>
	/// Reopens the purchase activity for the SKU stored by the latest DoPurchase or
	/// DoPurchaseWithCheck, with all three flags true; if neither has run, lastSku is null.
	/// </summary>
	public void SucceedLastPurchase ()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.bazaar.purchase.BuyActivity");
				instance.CallStatic ("OpenActivityForPurchase", lastSku, base64, true, true, true);
			}
		}
	}

	/// <summary>
	/// The flag is inverted before use, so the default false sends true as the fourth argument and
	/// true sends false. lastSku is stored before the call for SucceedLastPurchase.
	/// </summary>
	public void DoPurchase (string sku, bool isConsumable = false)
	{
		isConsumable = !isConsumable;
		lastSku = sku;
		Log ("try to purchase " + sku);

		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.bazaar.purchase.BuyActivity");
				instance.CallStatic ("OpenActivityForPurchase", sku, base64, true, isConsumable, false);
			}
		}
	}

	/// <summary>
	/// Sends the same arguments as DoPurchase with isConsumable left at false: true for the fourth
	/// flag and false for the fifth.
	/// </summary>
	public void DoPurchaseWithCheck (string sku)
	{
		Log ("try to purchase item " + sku + " with check");
		lastSku = sku;

		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass instance = new AndroidJavaClass ("com.bazaar.purchase.BuyActivity");
				instance.CallStatic ("OpenActivityForPurchase", sku, base64, true, true, false);
			}
		}
	}

	/// <summary>
	/// Static, so it works without an instance; writes through Debug.Log.
	/// </summary>
	public static void Log (string l)
	{
		Debug.Log (l);
	}
}
