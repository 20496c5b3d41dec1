using UnityEngine;

/// <summary>
/// The store's prices: the coin packs sold through in-app purchase, with their price text in each
/// language, each hero's gun prices by level, outfit prices and level prices, and the prices of the
/// rides and the indians. A negative price is paid with real money, through the in-app item tagged
/// ride + index or indian + index.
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
    public HeroPrices[] outfitPrices;
    /// <summary>
    /// Each hero's price of each level; level 0 is the start.
    /// </summary>
    public HeroPrices[] levelPrices;
    public int[] ridePrices;
    public int[] indianPrices;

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

    public int GetOutfitPrice(int heroIndex, int outfitIndex)
    {
        return outfitPrices[heroIndex].prices[outfitIndex];
    }

    public int GetLevelPrice(int heroIndex, int level)
    {
        return levelPrices[heroIndex].prices[level];
    }
}
