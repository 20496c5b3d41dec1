using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class BackgroundManager : MonoBehaviour
{
    private static BackgroundManager _instance;
    public static BackgroundManager Instance { get { return _instance; } }
    public Transform cemeteryTransform;
    public BackgroundLayer groundLayer;
}
