/*
 * Shows a stat as two bars scaled along x, green for the current value and yellow for the next
 * upgrade, each as a fraction of the hero's maximum. SetValues sets both instantly. UpgradeTo
 * tweens the green bar over half a second, and when that tween ends the yellow bar is made
 * transparent, resized to the stored size and faded in over one second.
 */
using UnityEngine;

public class ValueBar : MonoBehaviour
{
    public Transform greenBar;
    public Transform yellowBar;
    public Transform emptyBar;
    public ScaleTo greenScaleTo, yellowScaleTo;
    public FadeTo yellowFadeTo;

    void Start()
    {
        greenScaleTo.Duration = 0.5f;
        greenScaleTo.EaseMode = GalvelioEaseMode.CubicInOut;
        greenScaleTo.MaxPlayCount = 1;
        greenScaleTo.PingPongLoop = false;

        greenScaleTo.OnActionEvent += greenScaleTo_OnActionEvent;

        yellowFadeTo.Duration = 1f;
        yellowFadeTo.EaseMode = GalvelioEaseMode.CubicInOut;
        yellowFadeTo.MaxPlayCount = 1;
        yellowFadeTo.PingPongLoop = false;
        yellowFadeTo.TargetAlpha = 1f;
    }

    void greenScaleTo_OnActionEvent(GalvelioActionCare act, GalvelioActionEvent e)
    {
        if (e == GalvelioActionEvent.OnEnded) {
            // Zero alpha lets the resized yellow bar appear by fading in to TargetAlpha 1 instead
            // of jumping.
            var c = yellowFadeTo.TargetMesh.color;
            c.a = 0f;
            yellowFadeTo.TargetMesh.color = c;
            yellowBar.localScale = new Vector3(yellowNextSize, 1f, 1f);
            yellowFadeTo.PlayFromBegining();
        }
    }

    public void SetValues(int level, float thisValue, float nextValue, float heroMaxValue, float totalMaxValue)
    {
        greenBar.localScale = new Vector3(_GetGreenBarValue(level, thisValue, nextValue, heroMaxValue, totalMaxValue), 1f, 1f);
        yellowBar.localScale = new Vector3(_GetYellowBarValue(level, thisValue, nextValue, heroMaxValue, totalMaxValue), 1f, 1f);
    }

    public void UpgradeTo(int level, float thisValue, float nextValue, float heroMaxValue, float totalMaxValue)
    {
        greenScaleTo.TargetScale = new Vector3(_GetGreenBarValue(level, thisValue, nextValue, heroMaxValue, totalMaxValue), 1f, 1f);
        greenScaleTo.PlayFromBegining();
        yellowNextSize = _GetYellowBarValue(level, thisValue, nextValue, heroMaxValue, totalMaxValue);
    }

    /// <summary>
    /// Written by UpgradeTo and applied when the green tween ends.
    /// </summary>
    float yellowNextSize;

    float _GetGreenBarValue(int level, float thisValue, float nextValue, float heroMaxValue, float totalMaxValue)
    {
        // When current, next and maximum are equal, the bar shows steps of one fifth: level 2
        // gives 0.6; otherwise 30 of 60 gives 0.5.
        if (thisValue == nextValue && thisValue == heroMaxValue) {
            return (level + 1) / 5f;
        }
        return thisValue / heroMaxValue;
    }

    float _GetYellowBarValue(int level, float thisValue, float nextValue, float heroMaxValue, float totalMaxValue)
    {
        if (thisValue == nextValue && thisValue == heroMaxValue) {
            // In the equal case the yellow bar runs one step past the green, capped at 1: level 2
            // gives 0.8 and level 4 gives 1.0.
            return Mathf.Min(level + 2, 5) / 5f;
        }
        return nextValue / heroMaxValue;
    }
}
