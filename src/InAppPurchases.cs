/*
 * Keeps one pending purchase in buyingIndex and buyingCallback, so a later Buy replaces the index
 * and callback of an earlier one still waiting. The phone's answer is routed through Finish, which
 * turns touch back on, unlocks the screen and hands the stored index to the callback.
 */
using UnityEngine;

/// <summary>
/// The items sold through the store's billing, by tag. Buy locks the screen and asks the phone
/// through AndroidBridge; the phone's answer comes back through InAppPurchaseDone or
/// InAppPurchaseFailed, which unlock and tell the buyer.
/// </summary>
public class InAppPurchases : MonoBehaviour
{
    private static InAppPurchases _instance;
    public static InAppPurchases Instance
    {
        get { return _instance; }
    }

    public delegate void purchaseDone(int index, bool successful, string desc);

    public StoreItems[] items;
    public string base64Key;

    private int buyingIndex = -1;
    private purchaseDone buyingCallback;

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
        AndroidBridge.Instance.SetBase64Key(base64Key);
    }

    /// <summary>
    /// The first item whose id matches wins; -1 means no item has that tag.
    /// </summary>
    public int GetCorrespondingItemIndex(string tag)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].id == tag)
                return i;
        }
        return -1;
    }

    public void Buy(int index, purchaseDone callback)
    {
        buyingIndex = index;
        buyingCallback = callback;
        SceneManager.Instance.CurrentScene.touchAgent.enabled = false;
        Common.Instance.LockScreen();
        AndroidBridge.Instance.DoPurchase(items[index].id, items[index].isConsumable);
    }

    /// <summary>
    /// Only the second value goes on to the buyer, as the description.
    /// </summary>
    public void InAppPurchaseDone(string r1, string r2)
    {
        Finish(true, r2);
    }

    public void InAppPurchaseFailed(string result)
    {
        Finish(false, result);
    }

    void Finish(bool successful, string desc)
    {
        Debug.Log("purchase of item " + buyingIndex + (successful ? " done: " : " failed: ") + desc);
        SceneManager.Instance.CurrentScene.touchAgent.enabled = true;
        Common.Instance.UnlockScreen();
        // The callback is cleared before it runs, so a repeated answer calls nothing, and a Buy
        // started from inside the callback keeps its own callback.
        purchaseDone callback = buyingCallback;
        buyingCallback = null;
        if (callback != null)
            callback(buyingIndex, successful, desc);
    }
}
