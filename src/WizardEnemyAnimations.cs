using UnityEngine;

/// <summary>
/// all possible wizard animation states
/// </summary>
public enum WizardEnemyAnimations
{
    Run,
    Hit,
    GotHeavyShot,
    GotKilled,
    RunF,
    HitF,
    GotKilledF
}
