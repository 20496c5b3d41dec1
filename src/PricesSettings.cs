using UnityEngine;

/// <summary>
/// The store's prices: the coin packs sold through in-app purchase, with their price text in each
/// language, and each hero's gun prices by level.
/// </summary>
public class PricesSettings : MonoBehaviour
{
    [System.Serializable]
    public class HeroPrices
    {
        public int[] prices;
    }

    private static PricesSettings _instance;
    public static PricesSettings Instance
    {
        get { return _instance; }
    }

    public int[] IAPCoins;
    public string[] IAPPriceStringsEN;
    public string[] IAPPriceStringsFA;
    public HeroPrices[] upgradePrices;

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    public int GetUpgradePrice(int heroIndex, int level)
    {
        return upgradePrices[heroIndex].prices[level];
    }
}
