/// <summary>
/// Store sections. Coins is value 0, so it is the default section.
/// </summary>
public enum StoreSections
{
    Coins,
    Upgrades,
    Outfits,
    Guns,
    Rides,
    Indians,
}
