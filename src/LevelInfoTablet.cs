using UnityEngine;

/// <summary>
/// The tablet of a level icon: its title and the lock hung on it while the level is locked.
/// </summary>
public class LevelInfoTablet : MonoBehaviour
{
    public TextMesh[] levelTitle;
    public GameObject lockGameObject;
    // "move" shakes the lock, "break" breaks it open.
    public Animation lockAnimation;

    LevelState levelState;

    public LevelState LevelState
    {
        get { return levelState; }
    }

    public void SetState(LevelState state)
    {
        levelState = state;
        lockGameObject.SetActive(state == LevelState.Locked);
    }

    /// <summary>
    /// The level opens at once; the lock stays in view until its break animation is over.
    /// </summary>
    public void BreakTheLock()
    {
        levelState = LevelState.Current;
        MapController.Instance.unlockSound.Play();
        lockAnimation.Play("break");
        Invoke("HideLock", lockAnimation["break"].length);
    }

    void HideLock()
    {
        lockGameObject.SetActive(false);
    }

    public void MoveTheLock()
    {
        lockAnimation.Play("move");
    }
}
