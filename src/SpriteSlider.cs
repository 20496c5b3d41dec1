/*
 * Horizontal slider driven by TouchAgent. A touch on its collider starts a drag, each move shifts
 * the handle along x by the finger's camera-space delta within handleMin.x to handleMax.x, and
 * lifting the finger ends the drag. The normalized handle position becomes value, is sent through
 * OnValueChanged and scales the value bar. Both handlers are registered in OnEnable and removed in
 * OnDisable.
 */
using UnityEngine;
using System;

public class SpriteSlider : MonoBehaviour
{
    public BoxCollider2D myCollider;
    public TouchAgent touchAgent;
    public Transform handleTransform;
    public Transform valueBarTransform;
    public Vector3 handleMin, handleMax;

    public event Action<float> OnValueChanged;

    private bool isDragging;
    private Vector2 startPos;
    private float value;

    public float Value { get { return value; } set { this.value = value; } }

    void OnEnable()
    {
        touchAgent.RegisterColliderHandler(myCollider, new TouchAgent.HandleColliderTouchEvent(_Touched));
        touchAgent.OnTouchEvent += new TouchAgent.HandleTouchEvent(touchAgent_OnTouchEvent);
    }

    void OnDisable()
    {
        touchAgent.UnregisterCollider2D(myCollider);
        touchAgent.OnTouchEvent -= new TouchAgent.HandleTouchEvent(touchAgent_OnTouchEvent);
    }

    void touchAgent_OnTouchEvent(ref TouchAgent.FingerTracker f, TouchAgent.TouchEvent e)
    {
        if (isDragging)
        {
            if (e == TouchAgent.TouchEvent.Detouched)
            {
                isDragging = false;
            }
            else if (e == TouchAgent.TouchEvent.Moved)
            {
                // Only the x part of the finger movement since the last event is applied, and
                // startPos is then reset so deltas do not add up twice.
                var dif = (Vector3)(f.CamSpacePos - startPos);
                dif.y = dif.z = 0;
                var newPos = handleTransform.localPosition + dif;
                newPos.x = Mathf.Clamp(newPos.x, handleMin.x, handleMax.x);
                handleTransform.localPosition = newPos;
                startPos = f.CamSpacePos;
                float x = handleTransform.localPosition.x;
                // Example: with min 0 and max 200, a handle at 50 gives 0.25. Setting Value
                // directly does not move the handle or the bar.
                value = (x - handleMin.x) / (handleMax.x - handleMin.x);

                if (OnValueChanged != null)
                {
                    OnValueChanged(value);
                }

                valueBarTransform.localScale = new Vector3(value, 1, 1);
            }
        }
    }

    void _Touched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
    {
        if (e == TouchAgent.ColliderTouchEvent.Touched)
        {
            startPos = f.CamSpacePos;
            isDragging = true;
        }
    }
}
