using UnityEngine;

/// <summary>
/// A coin pack on the store's coins page: the coins it gives, the place of its picture and its
/// price in real money.
/// </summary>
public class CoinSlot : OutfitSlot
{
    public Transform coinSpritePlaceTransform;
    public TextMesh coinsText;

    public void SetCoins(string coinText)
    {
        coinsText.text = coinText;
    }
}
