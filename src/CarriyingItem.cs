using UnityEngine;
/// <summary>
/// possible items that can be carried
/// </summary>
public enum CarriyingItem
{
    Turbo,
    Coins,
    Health
}
