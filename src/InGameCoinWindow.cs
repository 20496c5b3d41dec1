using UnityEngine;
using SytaVel;

/// <summary>
/// The coin packs sold inside a level through the store's billing. UIManager pauses the game while
/// it is open. Pack i is the billing item i and gives PricesSettings.IAPCoins[i] coins.
/// </summary>
public class InGameCoinWindow : InGameMenuBase
{
    public ColorButton[] packButtons;
    public TextMesh[] packTexts;

    protected override void Start()
    {
        base.Start();
        bool english = Localization.Instance.CurrentStringTable.languagePostfix == "en";
        for (int i = 0; i < packButtons.Length; i++)
        {
            packButtons[i].tag = i;
            packButtons[i].OnPressed += packButton_OnPressed;
            packTexts[i].text = GeneralSettings.GetNumberWithCommas(PricesSettings.Instance.IAPCoins[i]) + "  " +
                (english ? PricesSettings.Instance.IAPPriceStringsEN[i] : PricesSettings.Instance.IAPPriceStringsFA[i]);
        }
    }

    void packButton_OnPressed(ColorButton button)
    {
        InAppPurchases.Instance.Buy(button.tag, PurchaseDone);
    }

    void PurchaseDone(int index, bool successful, string desc)
    {
        // Coins come only with a paid answer; a failed one leaves the window open for another try.
        if (successful)
            CoinsBoard.Instance.AddCoins(PricesSettings.Instance.IAPCoins[index]);
    }
}
