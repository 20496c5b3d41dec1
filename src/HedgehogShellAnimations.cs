using UnityEngine;

/// <summary>
/// enum representing each hedgehog's shell animation state
/// </summary>
public enum HedgehogShellAnimations {
    Idle, 
    Shoot
}
