using UnityEngine;

/// <summary>
/// A gun on the store's guns page: its picture, its price and its stats as bars against the
/// hero's best gun.
/// </summary>
public class GunSlot : OutfitSlot
{
    public SpriteRenderer gunSprite;
    public ValueBar firePowerBar;
    public ValueBar fireRangeBar;
    public ValueBar magazineBar;
    public ValueBar turboPowerBar;

    /// <summary>
    /// nextInfo is the hero's last gun, the best it gets, so each bar shows this gun's share of it.
    /// </summary>
    public void SetGun(int heroIndex, int gunIndex, Sprite sprite, GunInfo info, GunInfo nextInfo, int upgradePrice)
    {
        gunSprite.sprite = sprite;
        firePowerBar.SetValues(gunIndex, info.FirePower, info.FirePower, nextInfo.FirePower, nextInfo.FirePower);
        fireRangeBar.SetValues(gunIndex, info.FireRange, info.FireRange, nextInfo.FireRange, nextInfo.FireRange);
        magazineBar.SetValues(gunIndex, info.MagazineCapacity, info.MagazineCapacity, nextInfo.MagazineCapacity, nextInfo.MagazineCapacity);
        turboPowerBar.SetValues(gunIndex, info.TurboPower, info.TurboPower, nextInfo.TurboPower, nextInfo.TurboPower);
        priceTag.SetPrice(upgradePrice);
    }
}
