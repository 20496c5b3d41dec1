using UnityEngine;

/// <summary>
/// enum representing each bird animation state
/// </summary>
public enum BirdEnemyAnimations
{
    Run,
    GotHeavyShot,
    Hit,
    GotKilled1,
    GotKilled2,
    RunF,
    HitF,
    GotKilledF,
}
