/// <summary>
/// items that can be requested in the coin request window
/// </summary>
public enum CoinRequestWindowItem
{
    TNT,
    Turbo,
    HealthBox
}
