using UnityEngine;

/// <summary>
/// A HUD item (turbo, health box) the player drags onto a hero: touching it starts the drag, its
/// icon follows the finger, and dropping puts the icon back in its slot.
/// </summary>
public class DraggingOnHeroItem : MonoBehaviour
{
    public BoxCollider2D myCollider;
    public Transform iconTransform;

    private bool dragging;
    private Vector3 homePosition;

    public bool Dragging { get { return dragging; } }

    public event Timer.timerDelegate OnDraggableItemTouched;

    void Start()
    {
        homePosition = iconTransform.localPosition;
        UIManager.Instance.touchAgent.RegisterColliderHandler(myCollider, Touched);
    }

    void Touched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
    {
        if (e != TouchAgent.ColliderTouchEvent.Touched)
            return;
        dragging = true;
        if (OnDraggableItemTouched != null)
            OnDraggableItemTouched();
    }

    public void DraggedTo(Vector2 pos)
    {
        iconTransform.position = new Vector3(pos.x, pos.y, iconTransform.position.z);
    }

    public void DragDropped()
    {
        dragging = false;
        iconTransform.localPosition = homePosition;
    }
}
