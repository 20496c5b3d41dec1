/*
 * Shows a touchable alarm that pulses in scale and jitters around its resting spot while active.
 * Start caches the resting scale and position, sets up a ping-pong scale action and a single-play
 * move action, and registers a touch handler. Each time the move ends while the object is still
 * active, a fresh offset is chosen and the move replays, so the jitter chains itself until
 * Deactivate hides the object. Activate resets scale and position, shows the object and plays the
 * sound, and a touch switches gameplay state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AlarmSign : MonoBehaviour
{
    public GameObject myGameObject;
    public ScaleTo scaleTo;
    public MoveTo moveTo;
    public float scaleAmount;
    public BoxCollider2D myCollider;
    public AudioSource alarmSound;

    private Vector3 defaultScale, defaultPos;

    public bool IsActive
    {
        get
        {
            return myGameObject.activeInHierarchy;
        }
    }

    void Start()
    {
        defaultScale = scaleTo.TargetMesh.localScale;
        defaultPos = moveTo.TargetTransform.localPosition;
        // The alarm starts hidden unless random gameplay is enabled.
        if (!RandomGameplay.Instance.enabled) myGameObject.SetActive(false);

        scaleTo.Duration = 0.075f;
        scaleTo.MaxPlayCount = 0;
        scaleTo.EaseMode = GalvelioEaseMode.Linear;
        scaleTo.PingPongLoop = true;
        // For example, a scaleAmount of 1.2 pulses the mesh between its resting scale and 120% of
        // it.
        scaleTo.TargetScale = defaultScale * scaleAmount;

        moveTo.Duration = 0.125f;
        moveTo.MaxPlayCount = 1;
        moveTo.EaseMode = GalvelioEaseMode.Linear;
        moveTo.PingPongLoop = false;
        moveTo.OnActionEvent += moveTo_OnActionEvent;

        UIManager.Instance.touchAgent.RegisterColliderHandler(myCollider, AlarmTouched);
    }

    void AlarmTouched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
    {
        if (e == TouchAgent.ColliderTouchEvent.Touched)
        {
            GameplayController.Instance.SwitchState();

            // With random gameplay off, a touch also hides the alarm, which ends the move chain at
            // its next end event.
            if (!RandomGameplay.Instance.enabled)
                this.Deactivate();
        }
    }

    void moveTo_OnActionEvent(GalvelioActionCare act, GalvelioActionEvent e)
    {
        if (e == GalvelioActionEvent.OnEnded)
        {
            if (myGameObject.activeInHierarchy)
            {
                moveTo.Destination = defaultPos + this.GetRandomDestination(5f, 5f);
                this.moveTo.PlayFromBegining();
            }
        }
    }

    Vector3 GetRandomDestination(float x, float y)
    {
        // The integer Range excludes 4, so one of the four cases is picked evenly; with the 5, 5
        // arguments used here the offset is (5,0), (0,5), (0,-5) or (-5,0).
        switch (UnityEngine.Random.Range(0, 4))
        {
            default:
            case 0: return new Vector3(x, 0);
            case 1: return new Vector3(0, y);
            case 2: return new Vector3(0, -x);
            case 3: return new Vector3(-y, 0);
        }
    }

    public void Activate(float duration)
    {
        scaleTo.TargetMesh.localScale = defaultScale;
        moveTo.TargetTransform.localPosition = defaultPos;

        myGameObject.SetActive(true);
        moveTo.Destination = defaultPos + this.GetRandomDestination(5f, 5f);
        moveTo.PlayFromBegining();
        scaleTo.PlayFromBegining();
        alarmSound.Play();

        // A duration of -1 keeps the alarm up until Deactivate is called.
        if (duration != -1)
            Timer.Instance.Wait(duration, Deactivate, true);
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }
}
