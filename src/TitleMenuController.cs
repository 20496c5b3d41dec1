/// <summary>
/// The title menu scene. SceneManager leaves the black screen on for it, so it clears its own fade
/// once it is up.
/// </summary>
public class TitleMenuController : Scene
{
    protected override void Start()
    {
        base.Start();
        Common.Instance.FadeOff(null);
    }
}
