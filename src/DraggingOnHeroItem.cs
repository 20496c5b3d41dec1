using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class DraggingOnHeroItem : MonoBehaviour
{
    public bool Dragging { get { throw new NotImplementedException(); } }
    public event Timer.timerDelegate OnDraggableItemTouched;
    public void DragDropped() { throw new NotImplementedException(); }
    public void DraggedTo(Vector2 pos) { throw new NotImplementedException(); }
}
