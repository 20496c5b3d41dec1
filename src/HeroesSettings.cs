using UnityEngine;

/// <summary>
/// Settings shared by every hero: CoverDamageK is the part of a hit a hero in cover still takes.
/// </summary>
public class HeroesSettings : MonoBehaviour
{
    private static HeroesSettings _instance;
    public static HeroesSettings Instance { get { return _instance; } }

    public float CoverDamageK;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }
}
