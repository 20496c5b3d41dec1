using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class GunJamSign : MonoBehaviour
{
    public BoxCollider2D myCollider;
    public void Activate(Hero hero) { throw new NotImplementedException(); }
    public void Deactivate() { throw new NotImplementedException(); }
}
