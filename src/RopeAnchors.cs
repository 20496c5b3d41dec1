using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class RopeAnchors : MonoBehaviour
{
    public Transform cowboyHand;
}
