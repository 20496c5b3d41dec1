using UnityEngine;

/// <summary>
/// enum representing each bigrunner animation state
/// </summary>
public enum BigRunningEnemyAnimations
{
    Run,
    GotHeavyShot,
    Hit,
    GotKilled1,
    GotKilled2,
    GotKilledByTNTForward,
    GotKilledByTNTBack,
    RunF,
    HitF,
    GotKilledF1,
    GotKilledF2,
    GotHitByCart
}
