using UnityEngine;

/// <summary>
/// enum representing each horse animation state
/// </summary>
public enum HorseAnimations
{
    Run,
    GoToFast,
    RunFast,
    GoToNormal,
    Hit
}
