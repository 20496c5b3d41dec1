/// <summary>
/// all available scenes in our build index
/// </summary>
public enum SceneType
{
    Loader,
    TitleMenu,
    Store,
    Gameplay,
    Video,
    WorldMap,
    LevelsMap,
    CharactersMenu,
    World,
}
