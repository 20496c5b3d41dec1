using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class RidesSection : StoreInnerScene
{
    private static RidesSection _instance;
    public static RidesSection Instance { get { return _instance; } }
    public void SelectRide(int index) { throw new NotImplementedException(); }
}
