/*
 * Turns a transform about z with a RotateTo tween, measuring target angles from the z angle it had
 * at Start, and raises OnDefaultState when a return to that angle ends. CollectInfo is an editor
 * context-menu step that fills the references; Start must run before RotateTo or BackToDefault so
 * the default angle and the tween settings exist.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour {

    public RotateTo rotateTo;
    public Transform myTransform;
    public float k;
    private float defaultAngle;
    /// <summary>
    /// True only while a BackToDefault tween runs; RotateTo clears it, so an interrupted return
    /// raises no event.
    /// </summary>
    private bool toDefault;

    public float DefaultAngle { get { return defaultAngle; } }

    public delegate void bodyPartIsInDefaultState(BodyPart b);
    public event bodyPartIsInDefaultState OnDefaultState;

    [ContextMenu("Collect info")]
    public void CollectInfo()
    {
        myTransform = transform;
        rotateTo = GetComponent<RotateTo>();
        if (rotateTo == null)
        {
            rotateTo = gameObject.AddComponent<RotateTo>();
            rotateTo.TargetTransform = myTransform;
        }
    }

    void Start()
    {
        defaultAngle = myTransform.localRotation.eulerAngles.z;
        rotateTo.Duration = 0.25f;
        rotateTo.EaseMode = GalvelioEaseMode.CubicInOut;
        rotateTo.MaxPlayCount = 1;
        rotateTo.PingPongLoop = false;
        rotateTo.OnActionEvent += new GalvelioActionCare.HandleActionEvent(rotateTo_OnActionEvent);
    }

    public void RotateTo(float angle, float duration)
    {
        toDefault = false;
        // The angle is subtracted from the default: a default of 10 and an angle of 30 give a
        // target of -20.
        rotateTo.TargetAngle = defaultAngle - angle;
        rotateTo.Duration = duration;
        rotateTo.PlayFromBegining();
    }

    public void BackToDefault(float duration)
    {
        toDefault = true;
        rotateTo.Duration = duration;
        rotateTo.TargetAngle = defaultAngle;
        rotateTo.PlayFromBegining();
    }

    void rotateTo_OnActionEvent(GalvelioActionCare act, GalvelioActionEvent e)
    {
        // The flag is cleared before invoking, so one finished return raises the event once.
        if (e == GalvelioActionEvent.OnEnded && toDefault && OnDefaultState != null)
        {
            toDefault = false;
            OnDefaultState(this);
        }
    }
}
