using UnityEngine;
using SytaVel;

/// <summary>
/// The price on a store slot. A price in coins shows its number by the coin icon; a negative one is
/// paid with real money; a price text (the coin packs') is shown as given.
/// </summary>
public class PriceTag : MonoBehaviour
{
    public TextMesh priceText;
    public GameObject coinIcon;

    int price;

    public int Price
    {
        get { return price; }
    }

    public void SetPrice(int price)
    {
        this.price = price;
        coinIcon.SetActive(price >= 0);
        priceText.text = price < 0 ? Localization.GetText(Strings.RealMoney) : GeneralSettings.GetNumberWithCommas(price);
    }

    public void SetPrice(string price)
    {
        coinIcon.SetActive(false);
        priceText.text = price;
    }
}
