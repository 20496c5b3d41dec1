using UnityEngine;

/// <summary>
/// The store's scroll area: a finger that touches down inside its camera's view drags the content
/// along, and the content stays within the move area the open page sets.
/// </summary>
public class Scrollable : MonoBehaviour
{
    public Transform contentTransform;
    public TouchAgent touchAgent;

    Rect moveArea;
    int draggingFinger = -1;
    Vector2 lastPos;

    void Start()
    {
        touchAgent.OnTouchEvent += touchAgent_OnTouchEvent;
    }

    public void SetMoveArea(Rect area)
    {
        moveArea = area;
        ScrollTo(contentTransform.localPosition);
    }

    /// <summary>
    /// Puts the content at pos, or at the nearest point of the move area.
    /// </summary>
    public void ScrollTo(Vector2 pos)
    {
        contentTransform.localPosition = new Vector3(Mathf.Clamp(pos.x, moveArea.xMin, moveArea.xMax),
                                                     Mathf.Clamp(pos.y, moveArea.yMin, moveArea.yMax),
                                                     contentTransform.localPosition.z);
    }

    void touchAgent_OnTouchEvent(ref TouchAgent.FingerTracker f, TouchAgent.TouchEvent e)
    {
        if (e == TouchAgent.TouchEvent.Touched)
        {
            // One finger drags at a time, and only one that came down inside the view.
            if (draggingFinger != -1)
                return;
            Vector3 view = touchAgent.TouchingCamera.WorldToViewportPoint(f.CamSpacePos);
            if (view.x >= 0f && view.x <= 1f && view.y >= 0f && view.y <= 1f)
            {
                draggingFinger = f.fingerId;
                lastPos = f.CamSpacePos;
            }
        }
        else if (f.fingerId == draggingFinger)
        {
            if (e == TouchAgent.TouchEvent.Moved)
            {
                ScrollTo((Vector2)contentTransform.localPosition + f.CamSpacePos - lastPos);
                lastPos = f.CamSpacePos;
            }
            else
            {
                draggingFinger = -1;
            }
        }
    }
}
