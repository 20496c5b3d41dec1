using UnityEngine;

/// <summary>
/// enum representing each running enemy animation state
/// </summary>
public enum RunningEnemyAnimations
{
    Run,
    JumpToHit,
    Comeback,
    GotKilledOnAir,
    DyeOnAir,
    GotShot,
    GotHeavyShot,
    GotKilled,
    FaceDown,
    HitByCart1,
    HitByCart2,
    RidingHorse,
    FallFromHorse,
    GotKilledByTNTForward,
    GotKilledByTNTBack,
}
