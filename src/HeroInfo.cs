/*
 * Per-hero stats for reload speed, shooting speed, aim duration, turbo power and health.
 */
using UnityEngine;

public struct HeroInfo
{
    public float reloadSpeed;
    public float shootingSpeed;
    public float aimDuration;
    public int turboPower;
    public int health;
}
