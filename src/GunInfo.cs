using UnityEngine;
/// <summary>
/// struct containing gun data
/// </summary>
public struct GunInfo
{
    public int FirePower;
    public int FireRange;
    public int TurboPower;
    public int TurboRange;
    public int MagazineCapacity;
}
