using UnityEngine;

/// <summary>
/// Keeps the game's time scale: slowmotionScale is the scale of a slow motion, and BackToNormal
/// brings the scale back to 1 over a duration of real time.
/// </summary>
public class TimeManager : MonoBehaviour
{
    private static TimeManager _instance;
    public static TimeManager Instance
    {
        get { return _instance; }
    }

    public float slowmotionScale = 1;

    private float fromScale;
    private float backDuration;
    private float backTime;
    private bool goingBack;

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    public void BackToNormal(float duration)
    {
        fromScale = Time.timeScale;
        backDuration = duration;
        backTime = 0;
        goingBack = true;
    }

    void Update()
    {
        if (!goingBack)
            return;
        // A paused game (scale 0) stays paused; the way back resumes with it.
        if (Time.timeScale == 0)
            return;
        backTime += Time.unscaledDeltaTime;
        float t = backDuration <= 0 ? 1 : backTime / backDuration;
        if (t >= 1)
        {
            Time.timeScale = 1;
            goingBack = false;
        }
        else Time.timeScale = Mathf.Lerp(fromScale, 1, t);
    }
}
