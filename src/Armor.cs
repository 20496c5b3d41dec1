using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class Armor : MonoBehaviour
{
    public delegate void armorBreak(DamageType type);
    public int[] resistances;
    public event Armor.armorBreak OnArmorBreak;
    public void Activate(int index) { throw new NotImplementedException(); }
    public void Damage(int amount) { throw new NotImplementedException(); }
    public void Refresh() { throw new NotImplementedException(); }
}
