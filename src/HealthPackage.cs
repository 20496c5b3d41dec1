using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class HealthPackage : MonoBehaviour
{
    private static HealthPackage _instance;
    public static HealthPackage Instance { get { return _instance; } }
    public bool HealthRequest(Hero hero) { throw new NotImplementedException(); }
}
