using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class Horse : MonoBehaviour
{
    private static Horse _instance;
    public static Horse Instance { get { return _instance; } }
    public bool IsRunningFast { get { throw new NotImplementedException(); } }
}
