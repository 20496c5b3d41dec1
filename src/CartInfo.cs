using UnityEngine;

/// <summary>
/// struct containing cart data
/// </summary>
public struct CartInfo
{
    public int normalSpeed;
    public int fastSpeed;
    public float rushDuration;
    public float rushFillDuration;
}
