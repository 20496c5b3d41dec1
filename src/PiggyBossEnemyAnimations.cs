using UnityEngine;

/// <summary>
/// enum representing each piggyboss animation state
/// </summary>
public enum PiggyBossEnemyAnimations
{
    Run,
    GotHeavyShot,
    GoToRun,
    Hit,
    GotKilled
}
