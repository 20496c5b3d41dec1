using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class Scrollable : MonoBehaviour
{
    public Transform contentTransform;
    public void SetMoveArea(Rect area) { throw new NotImplementedException(); }
}
