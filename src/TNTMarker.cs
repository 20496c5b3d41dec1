using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class TNTMarker : MonoBehaviour
{
    public Transform myTransform;
    public bool IsActive { get { throw new NotImplementedException(); } }
    public bool IsExploding { get { throw new NotImplementedException(); } }
}
