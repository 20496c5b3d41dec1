using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class HealthBar : MonoBehaviour
{
    public float Value { get { throw new NotImplementedException(); } }
    public void SetFullHealth() { throw new NotImplementedException(); }
    public void SetHealthValue(float value) { throw new NotImplementedException(); }
    public void ShowHealthBar() { throw new NotImplementedException(); }
    public void TakeDamage(float damage) { throw new NotImplementedException(); }
}
