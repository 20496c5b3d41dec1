using UnityEngine;

/// <summary>
/// Three main extra functionality a player can buy
/// 
/// CoinMagnet is the ability to capture coins wthou manually tapping,
/// ExtraProtection is the ability to keep player's coins in case of game over,
/// ExtraPower refers to the ability to make heor power more than the default value
/// </summary>
public enum GameplayExtraFeatures
{
    CoinMagnet,
    ExtraProtection,
    ExtraPower,
}
