/*
 * Turns EventSystem drag callbacks into one OnTouch event that carries the pointer's screen
 * position and a phase: Touched at drag start, Moved during the drag and Detouched at its end.
 * Nothing is raised when no listener is attached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TouchPad : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void touchDelegate(Vector2 position, TouchEvent touchEvent);
    public event touchDelegate OnTouch;

    public void OnBeginDrag(PointerEventData data)
    {
        if (OnTouch != null) {
            OnTouch(data.position, TouchEvent.Touched);
        }
    }

    public void OnDrag(PointerEventData data)
    {
        if (OnTouch != null) {
            OnTouch(data.position, TouchEvent.Moved);
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        if (OnTouch != null) {
            OnTouch(data.position, TouchEvent.Detouched);
        }
    }
}
