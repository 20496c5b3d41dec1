using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class LevelIconBackLight : MonoBehaviour
{
    public void Activate(Transform target, bool flag) { throw new NotImplementedException(); }
}
