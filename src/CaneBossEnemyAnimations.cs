using UnityEngine;

/// <summary>
/// enum representing each boss's animation state
/// </summary>
public enum CaneBossEnemyAnimations
{
    Run,
    Hit,
    GotShot,
    GotHeavyShot1,
    GotHeavyShot2,
    TakeOutBlade,
    WildRun,
    HitWithCane,
    GrabingTheCart,
    CartGrabbed,
    HitGrabbing,
    LetGoOfCart
}
