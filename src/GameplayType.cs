/// <summary>
/// different kinds of gameplay sessions
/// </summary>
public enum GameplayType
{
    Tutorial,
    Random,
    Designed,
    TNTTurotial,
    TurboTutorial,
    HealthTutorial,
    Minigame
}
