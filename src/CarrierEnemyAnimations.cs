using UnityEngine;
/// <summary>
/// the character carrier's animations
/// </summary>
public enum CarrierEnemyAnimations
{
    Run,
    GotKilled
}
