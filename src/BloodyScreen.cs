/*
 * Flashes a screen tint in the hurt or defended colour and fades it to transparent over 0.7
 * seconds, hiding the object when the fade ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodyScreen : MonoBehaviour
{
    public SpriteRenderer sprite;
    public FadeTo fadeTo;
    public GameObject myGameObject;
    private float defaultAlpha;
    public Color hurtColor, defendedColor;

    private bool started = false;

    void Start()
    {
        // Activate may call Start before Unity does; the flag stops a second run from subscribing
        // the end handler twice.
        if (started)
            return;
        started = true;

        fadeTo.Duration = 0.7f;
        fadeTo.EaseMode = GalvelioEaseMode.CubicInOut;
        fadeTo.MaxPlayCount = 1;
        fadeTo.PingPongLoop = false;
        fadeTo.TargetAlpha = 0f;

        fadeTo.OnActionEvent += fadeTo_OnActionEvent;

        // The sprite's initial alpha is kept as the starting opacity for every flash.
        defaultAlpha = sprite.color.a;
    }

    void SetVisible(bool value)
    {
        sprite.enabled = value;
        myGameObject.SetActive(value);
    }

    void fadeTo_OnActionEvent(GalvelioActionCare act, GalvelioActionEvent e)
    {
        if (e == GalvelioActionEvent.OnEnded)
        {
            SetVisible(false);
        }
    }

    public void Activate(bool defended)
    {
        if (!started)
            Start();

        // Stops any running fade so a new hit restarts from full opacity rather than continuing
        // the old fade.
        fadeTo.Stop();

        Color finalColor = defended ? defendedColor : hurtColor;

        sprite.color = new Color(finalColor.r, finalColor.g, finalColor.b, defaultAlpha);
        SetVisible(true);

        fadeTo.PlayFromBegining();
    }
}
