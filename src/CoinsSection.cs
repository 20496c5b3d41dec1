/*
 * Builds the coin shop page with one slot per coin sprite, laid out in a row. Each slot is titled
 * from consecutive localized strings and labelled with the coin amount and price that
 * PricesSettings holds at the same index. Prices are set again whenever the language changes. A
 * slot click starts a purchase whose callback releases input and credits the coins on success.
 */
using UnityEngine;
using SytaVel;

public class CoinsSection : StoreInnerScene
{
    public GameObject slotPrefab;
    public CoinSlot sampleSlot;
    public Transform[] coinSprites;

    CoinSlot[] slots;

    protected new void Start()
    {
        slots = new CoinSlot[coinSprites.Length];

        int tagIndex = (int)Strings.CoinPack1Title;

        for (int i = 0; i < slots.Length; i++)
        {
            CoinSlot slot;

            // Slot 0 reuses the slot already placed in the scene; later slots are instantiated
            // from the prefab.
            if (i == 0)
            {
                slot = sampleSlot;
            }
            else
            {
                slot = Instantiate(slotPrefab).GetComponent<CoinSlot>();
            }

            slot.myTransform.parent = contentTransform;
            slot.name = "Coin Slot " + i;
            // Slots are 70 wide with a 5 gap and an offset of 25, so slot 2 sits at x = 2 * 75 +
            // 25 = 175.
            slot.myTransform.localPosition = new Vector3(i * (70 + 5) + 25, 0, 0);
            coinSprites[i].parent = slot.coinSpritePlaceTransform;
            coinSprites[i].localPosition = new Vector3(0, 0, -1);

            slots[i] = slot;

            slots[i].index = i;
            slots[i].OnClicked += new OutfitSlot.slotClicked(CoinsSection_OnClicked);
            // Titles depend on the pack title strings following CoinPack1Title in enum order.
            slots[i].SetTitleText((Strings)(tagIndex + i));

            string coinText = GeneralSettings.GetNumberWithCommas(PricesSettings.Instance.IAPCoins[i]);
            slots[i].SetCoins(coinText);
            SetPriceForSlot(i);
        }

        scrollArea = new Rect(-140, 0, 140, 0);

        Loaded();

        ShowScrollPosition(new Vector2(0, 0));
    }

    void OnEnable()
    {
        Localization.Instance.OnLanguageChanged += Instance_OnLanguageChanged;
    }

    void OnDisable()
    {
        Localization.Instance.OnLanguageChanged -= Instance_OnLanguageChanged;
    }

    void Instance_OnLanguageChanged(string language)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            SetPriceForSlot(i);
        }
    }

    private void SetPriceForSlot(int i)
    {
        // Only the "en" table uses the EN price strings; every other language gets the FA strings.
        if (Localization.Instance.CurrentStringTable.languagePostfix == "en")
        {
            slots[i].priceTag.SetPrice(PricesSettings.Instance.IAPPriceStringsEN[i]);
        }
        else
        {
            slots[i].priceTag.SetPrice(PricesSettings.Instance.IAPPriceStringsFA[i]);
        }
    }

    void CoinsSection_OnClicked(int index)
    {
        InAppPurchases.Instance.Buy(index, PurchaseDone);
    }

    void PurchaseDone(int index, bool successful, string desc)
    {
        // Touch input and the screen are released whether or not the purchase succeeded. Coins are
        // added only on success, looked up by the clicked slot's index.
        SceneManager.Instance.CurrentScene.touchAgent.enabled = true;
        Common.Instance.UnlockScreen();

        if (successful)
            CoinsBoard.Instance.AddCoins(PricesSettings.Instance.IAPCoins[index]);
    }
}
