using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class MapBackgroundMover : MonoBehaviour
{
    public void Fast(bool toRight) { throw new NotImplementedException(); }
}
