/*
 * Each frame the agent walks the current touches and finds the registered collider under each
 * finger. It keeps in fingers the collider each finger was last on, and comparing that with the
 * one under it now gives the Exited and Entered events. For every touch, the collider event is
 * sent before the OnTouchEvent one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the screen's touches into camera space through its camera, tells the registered
/// colliders when a finger touches, enters, exits or leaves them, and tells every listener of
/// OnTouchEvent about each finger. The collider handlers are told first.
/// </summary>
public class TouchAgent : MonoBehaviour
{
    public enum ColliderTouchEvent { Touched, Exited, Detouched, Entered }
    public enum TouchEvent { Touched, Moved, Detouched }

    public struct FingerTracker
    {
        public int fingerId;
        /// <summary>
        /// A world point of cam; the z from ScreenToWorldPoint is dropped when it is stored here.
        /// </summary>
        public Vector2 CamSpacePos;
    }

    public delegate void HandleColliderTouchEvent(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e);
    public delegate void HandleTouchEvent(ref TouchAgent.FingerTracker f, TouchAgent.TouchEvent e);

    public event TouchAgent.HandleTouchEvent OnTouchEvent;

    public Camera cam;

    private Dictionary<Collider2D, HandleColliderTouchEvent> handlers = new Dictionary<Collider2D, HandleColliderTouchEvent>();
    /// <summary>
    /// The collider each finger is on, or null.
    /// </summary>
    private Dictionary<int, Collider2D> fingers = new Dictionary<int, Collider2D>();

    public Camera TouchingCamera
    {
        get { return cam; }
    }

    public void RegisterColliderHandler(Collider2D collider, TouchAgent.HandleColliderTouchEvent handler)
    {
        // A collider has one handler, so registering it again replaces the earlier one.
        handlers[collider] = handler;
    }

    public void UnregisterCollider2D(Collider2D collider)
    {
        handlers.Remove(collider);
    }

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            FingerTracker f = new FingerTracker();
            f.fingerId = touch.fingerId;
            f.CamSpacePos = cam.ScreenToWorldPoint(touch.position);
            Collider2D hit = ColliderAt(f.CamSpacePos);
            Collider2D last;
            // A finger with no entry, or one whose Began found no collider, gives null here.
            fingers.TryGetValue(f.fingerId, out last);

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    fingers[f.fingerId] = hit;
                    Send(hit, ref f, ColliderTouchEvent.Touched);
                    Raise(ref f, TouchEvent.Touched);
                    break;
                case TouchPhase.Moved:
                // A finger that holds still is reported as Moved too, so listeners get a Moved
                // event every frame it stays down.
                case TouchPhase.Stationary:
                    if (hit != last)
                    {
                        Send(last, ref f, ColliderTouchEvent.Exited);
                        Send(hit, ref f, ColliderTouchEvent.Entered);
                        fingers[f.fingerId] = hit;
                    }
                    Raise(ref f, TouchEvent.Moved);
                    break;
                default:
                    // Ended and Canceled land here. Detouched goes to the collider under the
                    // finger now, not the one where it began; a finger that slid off got Exited
                    // instead.
                    Send(hit, ref f, ColliderTouchEvent.Detouched);
                    fingers.Remove(f.fingerId);
                    Raise(ref f, TouchEvent.Detouched);
                    break;
            }
        }
    }

    /// <summary>
    /// The registered collider under the point that is nearest the camera.
    /// </summary>
    Collider2D ColliderAt(Vector2 point)
    {
        Collider2D best = null;
        foreach (Collider2D collider in handlers.Keys)
        {
            if (collider == null || !collider.enabled || !collider.gameObject.activeInHierarchy)
                continue;
            if (!collider.OverlapPoint(point))
                continue;
            // A smaller z counts as nearer the camera. Between colliders at equal z, the first one
            // the dictionary yields wins.
            if (best == null || collider.transform.position.z < best.transform.position.z)
                best = collider;
        }
        return best;
    }

    void Send(Collider2D collider, ref FingerTracker f, ColliderTouchEvent e)
    {
        HandleColliderTouchEvent handler;
        // A null collider, or one unregistered since, is skipped, so Exited from or Entered into
        // empty space sends nothing.
        if (collider != null && handlers.TryGetValue(collider, out handler))
            handler(ref f, e);
    }

    void Raise(ref FingerTracker f, TouchEvent e)
    {
        if (OnTouchEvent != null)
            OnTouchEvent(ref f, e);
    }
}
