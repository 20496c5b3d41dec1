using UnityEngine;

/// <summary>
/// What every scene shares: the black screen that covers scene changes, the message box, and the
/// lock that keeps the screen from touches while a purchase is open.
/// </summary>
public class Common : MonoBehaviour
{
    private static Common _instance;
    public static Common Instance
    {
        get { return _instance; }
    }

    public BlackScreen blackScreen;
    public MessageBox messageBox;
    public GameObject lockScreen;
    public float fadeDuration = 0.25f;

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    public void FadeToBlack(Timer.timerDelegate finished)
    {
        blackScreen.FadeToBlack(fadeDuration, finished);
    }

    public void FadeOff(Timer.timerDelegate finished)
    {
        blackScreen.FadeOff(fadeDuration, finished);
    }

    public bool IsBlack()
    {
        return blackScreen.IsActive;
    }

    public void LockScreen()
    {
        lockScreen.SetActive(true);
    }

    public void UnlockScreen()
    {
        lockScreen.SetActive(false);
    }
}
