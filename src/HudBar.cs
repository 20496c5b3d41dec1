using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class HudBar : MonoBehaviour
{
    public BoxCollider2D myCollider;
}
