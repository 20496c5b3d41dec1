using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class TNTMarkerPool : MonoBehaviour
{
    private static TNTMarkerPool _instance;
    public static TNTMarkerPool Instance { get { return _instance; } }
    public TNTMarker GetFirstActiveTNTMarkerIfAny() { throw new NotImplementedException(); }
}
