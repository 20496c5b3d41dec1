using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class IndiansSection : StoreInnerScene
{
    public void UnlockIndian(int index) { throw new NotImplementedException(); }
}
