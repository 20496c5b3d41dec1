using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class ScoreTablet : MonoBehaviour
{
    public void Activate() { throw new NotImplementedException(); }
}
