using UnityEngine;

/// <summary>
/// Possible shot enemy animations
/// 
/// Hit is for hurting a hero,
/// ArmorBreak is for knocking off the armor,
/// KnockOut is for heavy shots
/// </summary>
public enum DamageType {
    Hit, 
    ArmorBreak, 
    KnockOut
}

/// <summary>
/// different ways to capture a coin
/// </summary>
public enum HandBehavior
{
    Tap,
    Hold,
    Drag
}

/// <summary>
/// all heroe's names
/// </summary>
public enum Heros
{
    John,
    Wilford,
    Tucco, 
    Dorothy, 
    StaresALot, 
    LittleTiredWolf, 
    WhiteCloud
}

/// <summary>
/// possible moods of a wizard
/// 
/// HurtHeros is when he shoots to heros and hurts them,
/// MakeGunsJam is when he shoots to the guns and jams them
/// </summary>
public enum WizardBehavior {
    HurtHeros, 
    MakeGunsJam,
    Both
}
