using UnityEngine;

/// <summary>
/// enum for level states
/// </summary>
public enum LevelState
{
    Locked,
    Passed,
    Current
}

/// <summary>
/// different enemy types used in game
/// </summary>
public enum EnemyType {
    Runner,
    BigRunner,
    Armadillo,
    Wizard,
    Cow,
    Bird,
    Hedgehog,
    Drummer,
    BigBoss,
    PiggyBoss,
    RhinoBoss,
    Carrier,
    /// <summary>
    /// Values 12 and 13 have no member.
    /// </summary>
    CaneBoss = 14,
    /// <summary>
    /// BigRunner2 through Elephant follow as 21-26, so LastIndex is 27, not a member count.
    /// </summary>
    Runner2 = 20, 
    BigRunner2, 
    Wizard2, 
    FlyingWizard2,
    Bird2,
    ScubaDiver,  
    Elephant,
    /// <summary>
    /// LastIndex is the highest value plus one; keep it last.
    /// </summary>
    LastIndex
}

/// <summary>
/// different questions asked in game
/// </summary>
public enum Questions {
    NotEnoughCoins
}

/// <summary>
/// enum representing each three little ones animation state
/// </summary>
public enum ThreeLittleOnesAnimations {
	Idle,
	HitByCart,
    Boom
}

/// <summary>
/// enum representing each general enemy called animation state
/// </summary>
public enum GeneralEnemyForwardAnimations {
    Idle,
    HitByCart,
    Boom,
    Hit
}

/// <summary>
/// enum representing each drummer enemy animation state
/// </summary>
public enum DrummerEnemyAnimations
{
    Idle,
    Drumming,
    GotHeavyShot,
    GotKilled
}

/// <summary>
/// enum representing each dirt animation state
/// </summary>
public enum DirtAnimations {
    Run,
    JumpOut,
    BackToGround
}

/// <summary>
/// enum representing each dialogue skip state
/// 
/// Waiting shows dialogue is not finished yet,
/// CloseWithoutFiringEvent is when user skips it meaning her doesn't want to fire the event,
/// CloseOnSkip is when it finishes normally ( time passed enough )
/// </summary>
public enum DialogBoxSkipState {
    Waiting,
    CloseWithoutFiringEvent,
    CloseOnSkip
}
