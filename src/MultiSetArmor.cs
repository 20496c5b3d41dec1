using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class MultiSetArmor : Armor
{
    public int SetIndex { get { throw new NotImplementedException(); } }
    public void SetArmorSetIndex(int index) { throw new NotImplementedException(); }
}
