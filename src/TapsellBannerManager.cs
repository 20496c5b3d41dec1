/*
 * Keeps one native banner ad ready and shows it on request. Start delays the first request by
 * three seconds. A filled request stores the result and marks it available, while an error, no ad
 * or no network retries after 120 seconds. ShowAd fills the texts and images from the stored
 * result, reports it shown and requests the next ad at once. Closing or clicking hides the banner
 * and runs the callback given to ShowAd.
 */
using UnityEngine;
using UnityEngine.UI;
using RTLService;
using System;
using TapsellSDK;

public class TapsellBannerManager : MonoBehaviour
{
    private static TapsellBannerManager _instance;
    public static TapsellBannerManager Instance {
        get
        {
            return _instance;
        }
    }
    public string zoneID;
    public float stayTime;
    public GameObject parentGameObject;
    public GameObject contentGameObject;
    public Text titleText;
    public Text descText;
    public Text callToActionText;
    public Image bannerImage;
    public Image bannerIcon;
    private TapsellNativeBannerResult ad;
    private bool isAvailable;
    private Action doneMethod;

    void Awake()
    {
        // Each Awake overwrites the instance, so the last one to wake is returned.
        _instance = this;
    }

    void Start()
    {
        // Keeps the banner's parent object alive across scene loads.
        DontDestroyOnLoad(parentGameObject);
        contentGameObject.SetActive(false);
        isAvailable = false;
        Invoke("RequestAd", 3f);
    }

    public void RequestAd()
    {
        Tapsell.requestNativeBannerAd(this, zoneID, onAdRequestFilledAction, onNoAdAvailableAction, onErrorAction, onNoNetworkAction);
    }

    public void Banner_Clicked()
    {
        ad.onClicked();
        isAvailable = false;
        if (doneMethod != null)
        {
            doneMethod();
        }
        contentGameObject.SetActive(false);
        RequestAd();
    }

    public void onAdRequestFilledAction(TapsellNativeBannerResult result)
    {
        ad = result;
        isAvailable = true;
    }

    public void onErrorAction(TapsellError error)
    {
        isAvailable = false;
        Invoke("RequestAd", 120);
    }

    public void onNoAdAvailableAction(string zoneId)
    {
        isAvailable = false;
        Invoke("RequestAd", 120);
    }

    public void onNoNetworkAction(string zoneId)
    {
        isAvailable = false;
        Invoke("RequestAd", 120);
    }

    /// <summary>
    /// Hides the banner without running the done callback, unlike CloseButton_Click.
    /// </summary>
    public void Deactivate() {
        contentGameObject.SetActive(false);
    }

    public bool IsAdAvailable
    {
        get
        {
            return isAvailable;
        }
    }

    public void ShowAd(Action done) {
        doneMethod = done;
        // This needs a result already stored by onAdRequestFilledAction, so check IsAdAvailable
        // first.
        titleText.text = RTL.GetText(ad.title, RTL.NumberFormat.WesternArabicNumerals);
        descText.text = RTL.GetText(ad.description, RTL.NumberFormat.WesternArabicNumerals);
        callToActionText.text = RTL.GetText(ad.callToActionText, RTL.NumberFormat.WesternArabicNumerals);
        // Both sprites use a centred pivot and 100 pixels per unit.
        bannerIcon.sprite = Sprite.Create(ad.iconImage, new Rect(0, 0, ad.iconImage.width, ad.iconImage.height), new Vector2(0.5f, 0.5f), 100);
        bannerImage.sprite = Sprite.Create(ad.landscapeBannerImage, new Rect(0, 0, ad.landscapeBannerImage.width, ad.landscapeBannerImage.height), new Vector2(0.5f, 0.5f), 100);
        ad.onShown();
        contentGameObject.SetActive(true);
        // Availability is cleared now and returns only when the new request fills.
        isAvailable = false;
        RequestAd();
    }

    public void CloseButton_Click() {
        Deactivate();
        if (doneMethod != null) {
            doneMethod();
        } 
    }
}
