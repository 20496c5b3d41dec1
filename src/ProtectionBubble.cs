using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class ProtectionBubble : MonoBehaviour
{
    public void Activate(Enemy enemy) { throw new NotImplementedException(); }
    public void Deactivate() { throw new NotImplementedException(); }
}
