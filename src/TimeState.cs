using UnityEngine;

/// <summary>
/// time state of the game
/// </summary>
public enum TimeState
{
    Slowmotion,
    Normal,
    Fast
}
