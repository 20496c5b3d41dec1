/*
 * Drives a full-screen fade overlay through an Animator. FadeToBlack and FadeOff set the playback
 * speed from the requested duration, fire the "on" or "off" trigger, and store an optional
 * completion callback for that direction. When a fade completes, _ItIsBlack or _ItIsTransparent
 * runs the stored callback and then raises OnActionFinished. The transparent case also hides the
 * overlay object.
 */
using UnityEngine;

public class BlackScreen : MonoBehaviour {
    const float DEFAULT_DURATION = 0.25f;

    public Animator myAnimator;
    public GameObject myGameObject;

    public bool isDebugEnabled;

    public delegate void actionFinished(bool isOff);
    public event actionFinished OnActionFinished;
    Timer.timerDelegate blackFinishedMethod;
    Timer.timerDelegate transparentFinishMethod;

    /// <summary>
    /// Set when a fade is requested, not when it finishes, so IsActive reports the target state
    /// even while the fade is still playing.
    /// </summary>
    bool isBlack;
    public bool IsActive
    {
        get { return isBlack; }
    }
    
    void Start() {
        myGameObject.SetActive(false);
    }

    public void FadeToBlack()
    {
        FadeToBlack(DEFAULT_DURATION, null);
    }
    public void FadeToBlack(float duration)
    {
        FadeToBlack(duration, null);
    }
    public void FadeToBlack(float duration, Timer.timerDelegate finishedMethod)
    {
        isBlack = true;
        blackFinishedMethod = finishedMethod;
        // Speed is the inverse of the duration: 0.25 s gives speed 4, so a one-second clip ends in
        // a quarter second. Zero or negative durations use 1000 so the fade finishes almost at
        // once.
        if (duration <= 0)
            myAnimator.speed = 1000;
        else myAnimator.speed = 1 / duration;
        // An inactive overlay is only switched on here, and no trigger is set.
        if (myGameObject.activeInHierarchy)
            myAnimator.SetTrigger("on");
        else myGameObject.SetActive(true);
    }
    public void FadeOff()
    {
        FadeOff(DEFAULT_DURATION, null);
    }
    public void FadeOff(float duration)
    {
        FadeOff(duration, null);
    }
    public void FadeOff(float duration, Timer.timerDelegate finishedMethod)
    {
        if (isDebugEnabled)
            if (finishedMethod == null)
                Debug.Log("fade off request, duration=" + duration + ", finish method null");
            else Debug.Log("fade off request, duration=" + duration + ", finish method NOT null");
        // The object is activated before the trigger so that an inactive overlay still receives
        // it.
        if (!myGameObject.activeInHierarchy)
            myGameObject.SetActive(true);
        isBlack = false;
        transparentFinishMethod = finishedMethod;
        if (duration <= 0)
            myAnimator.speed = 1000;
        else myAnimator.speed = 1 / duration;
        myAnimator.SetTrigger("off");
    }

    void _ItIsBlack()
    {
        if (blackFinishedMethod != null)
            blackFinishedMethod();
        if (OnActionFinished != null)
            OnActionFinished(false);
    }
    void _ItIsTransparent()
    {
        if (transparentFinishMethod != null)
            transparentFinishMethod();
        if (OnActionFinished != null)
            OnActionFinished(true);
        myGameObject.SetActive(false);
    }

    //------------------Old Methods:
    public void ShowBlackScreenImmediately()
    {

    }
    public void Deactivate(float duration = 0.5f, System.Action finishedMethod = null)
    {

    }
    public void Activate(float duration = 0.5f, System.Action finishedMethod = null)
    {

    }
}
