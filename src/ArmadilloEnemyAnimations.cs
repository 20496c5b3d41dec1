using UnityEngine;

/// <summary>
/// enum representing each armadillo animation state
/// </summary>
public enum ArmadilloEnemyAnimations
{
    JumpOut,
    Run,
    GotShot,
    GotHeavyShot,
    Jump,
    GotKilledOnAir,
    DyeOnAir,
    Hit,
    GotKilled1,
    GotKilled2,
    GotKilledByTNTForward,
    GotKilledByTNTBack,
    JumpOutF,
    GotKilledOnAirF,
    DyeOnAirF,
    HitF,
}
