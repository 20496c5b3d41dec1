using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class Cart : MonoBehaviour
{
    private static Cart _instance;
    public static Cart Instance { get { return _instance; } }
    public Transform[] heroPlaceTransforms;
    public RopeAnchors ropeAnchors;
    public float CurrentSpeed { get { throw new NotImplementedException(); } }
    public float SpeedK { get { throw new NotImplementedException(); } }
    public float SpeedScale { get { throw new NotImplementedException(); } }
    public void HasMagnet(bool has) { throw new NotImplementedException(); }
    public void SetSpeedScale(float scale, float duration) { throw new NotImplementedException(); }
}
