using UnityEngine;

/// <summary>
/// enum representing each rhino boss animation state
/// </summary>
public enum RhinoBossEnemyAnimations
{
    Run,
    GotHeavyShot,
    GoToRun,
    Hit,
    GotKilled
}
