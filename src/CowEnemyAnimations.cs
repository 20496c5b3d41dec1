using UnityEngine;

/// <summary>
/// enum representing each cow animation state
/// </summary>
public enum CowEnemyAnimations
{
    Run,
    GotHeavyShot,
    GotKilled1,
    GotKilled2,
    Hit,
    GotKilledByTNTForward,
    GotKilledByTNTBack,
    RunF,
    HitF,
    GotKilledF1,
    GotKilledF2,
    GotHitByCart,
}
