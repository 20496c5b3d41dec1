/// <summary>
/// all main heroes, enemies and bosses animation states
/// </summary>
public enum CharacterAnimations
{
    Shoot,
    Reload,
    CoverIn,
    CoverOut,
    Injured,
    Revive,
    Hit,
    Fall,
    GunJam,
    Idle,
    GunUnJam,
    Turbo
}
