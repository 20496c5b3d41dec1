using UnityEngine;

/// <summary>
/// enum representing each bigboss animation state
/// </summary>
public enum BigBossEnemyAnimations
{
    Run,
    GotHeavyShot,
    GoToRun,
    Hit,
    GotKilled
}
