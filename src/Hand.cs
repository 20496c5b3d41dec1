using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class Hand : MonoBehaviour
{
    public bool IsActive { get { throw new NotImplementedException(); } }
    public void Deactivate() { throw new NotImplementedException(); }
    public void DoubleTap(Transform target, Vector3 offset) { throw new NotImplementedException(); }
    public void Tap(bool isUI, Vector3 position) { throw new NotImplementedException(); }
    public void Tap(Vector3 position) { throw new NotImplementedException(); }
    public void Tap(Transform target, Vector3 offset) { throw new NotImplementedException(); }
}
