using UnityEngine;
/// <summary>
/// enum representing each scubadiver animation state
/// </summary>
public enum ScubadiverEnemyAnimations
{
    Run,
    GotHeavyShot,
    Hit,
    GotKilledInWater,
    GotKilledOnAir,
    GotKilledByTNTForward,
    GotKilledByTNTBack,
}
