using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class PriceTag : MonoBehaviour
{
    public int Price { get { throw new NotImplementedException(); } }
    public void SetPrice(string price) { throw new NotImplementedException(); }
}
