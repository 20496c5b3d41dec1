using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class CoinSlot : OutfitSlot
{
    public Transform coinSpritePlaceTransform;
    public void SetCoins(string coinText) { throw new NotImplementedException(); }
}
