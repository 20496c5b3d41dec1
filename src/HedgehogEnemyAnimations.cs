using UnityEngine;

/// <summary>
/// enum representing each hedgehog animation state
/// </summary>
public enum HedgehogEnemyAnimations
{
    Run,
    GotHeavyShot,
    GotKilled1,
    GotKilled2,
    GotKilledByTNT1,
    GotKilledByTNT2,
    GetRound,
    BackFromRound,
    GotKilledF,
}
