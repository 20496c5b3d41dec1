using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class TurboEffect : MonoBehaviour
{
    public void Activate(Hero hero) { throw new NotImplementedException(); }
}
