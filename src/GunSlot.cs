using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class GunSlot : OutfitSlot
{
    public void SetGun(int heroIndex, int gunIndex, Sprite sprite, GunInfo info, GunInfo nextInfo, int upgradePrice) { throw new NotImplementedException(); }
}
