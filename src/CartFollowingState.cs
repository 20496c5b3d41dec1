using UnityEngine;

/// <summary>
/// possible following states of a hero
/// 
/// Follow is when the hero follows the cart in a close distance,
/// GoForward is when the hero is a lot in front of the cart,
/// GoBehind is it's just the reverse of GoForward
/// </summary>
public enum CartFollowingState 
{
    Follow,
    GoForward,
    GoBehind
}
