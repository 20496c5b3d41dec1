using UnityEngine;

/// <summary>
/// A bar of the HUD that is held to use what it measures; its fill shows the value from 0 to 1.
/// </summary>
public class HudBar : MonoBehaviour
{
    public BoxCollider2D myCollider;
    public Transform fillTransform;
    public GameObject backLight;

    public delegate void barHeld(bool held);
    public event barHeld OnHeld;

    private float value = 1;

    public float Value
    {
        get { return value; }
        set
        {
            this.value = Mathf.Clamp01(value);
            fillTransform.localScale = new Vector3(this.value, 1, 1);
        }
    }

    void Start()
    {
        UIManager.Instance.touchAgent.RegisterColliderHandler(myCollider, Touched);
    }

    void Touched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
    {
        if (OnHeld == null)
            return;
        if (e == TouchAgent.ColliderTouchEvent.Touched)
        {
            GameplayController.Instance.SomethingTouched();
            OnHeld(true);
        }
        else if (e == TouchAgent.ColliderTouchEvent.Detouched || e == TouchAgent.ColliderTouchEvent.Exited)
            OnHeld(false);
    }
}
