using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class CameraMover : MonoBehaviour
{
    private static CameraMover _instance;
    public static CameraMover Instance { get { return _instance; } }
    public Camera cam;
    public Rect cameraBounds;
    public float AppearingEnemyX { get { throw new NotImplementedException(); } }
    public bool CameraIsBack { get { throw new NotImplementedException(); } }
    public float EnemyAreaLength { get { throw new NotImplementedException(); } }
    public float FirstEnemyAreaX { get { throw new NotImplementedException(); } }
    public Vector3 GetThisPositionLocal(Vector3 worldPos) { throw new NotImplementedException(); }
    public void Refresh() { throw new NotImplementedException(); }
}
