using UnityEngine;

/// <summary>
/// enum representing the videos we have in the game
/// </summary>
public enum Videos
{
    Intro,
    WilfordIntro,
    DorothyIntro,
    TucoIntro,
    IndiansIntro
}
