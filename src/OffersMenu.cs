using UnityEngine;

/// <summary>
/// Shown before a level starts: the extra features, bought with coins for this level only. Button
/// and price i stand for GameplayExtraFeatures i. A second tap on a bought feature gives it back
/// and returns its coins.
/// </summary>
public class OffersMenu : InGameMenuBase
{
    public delegate void featurePurchased(GameplayExtraFeatures feature, bool purchased);
    public event OffersMenu.featurePurchased OnFeatureStateChanced;

    public ColorButton[] featureButtons;
    public TextMesh[] priceTexts;
    public int[] prices;

    private bool[] purchased;

    protected override void Start()
    {
        base.Start();
        purchased = new bool[featureButtons.Length];
        for (int i = 0; i < featureButtons.Length; i++)
        {
            featureButtons[i].tag = i;
            featureButtons[i].OnPressed += featureButton_OnPressed;
            priceTexts[i].text = GeneralSettings.GetNumberWithCommas(prices[i]);
        }
    }

    void featureButton_OnPressed(ColorButton button)
    {
        int i = button.tag;
        if (purchased[i])
        {
            CoinsBoard.Instance.AddCoins(prices[i]);
            button.Deselect();
        }
        else if (CoinsBoard.Instance.Coins >= prices[i])
        {
            CoinsBoard.Instance.RemoveCoins(prices[i], true);
            // The pressed colour stays on while the feature is bought.
            button.Select();
        }
        else
        {
            UIManager.Instance.ShowBuyCoinsWindow();
            return;
        }
        purchased[i] = !purchased[i];
        if (OnFeatureStateChanced != null)
            OnFeatureStateChanced((GameplayExtraFeatures)i, purchased[i]);
    }
}
