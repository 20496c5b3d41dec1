using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class CoinRequestWindow : MonoBehaviour
{
    private static CoinRequestWindow _instance;
    public static CoinRequestWindow Instance { get { return _instance; } }
    public SpriteRenderer itemSprite;
    public BoxCollider2D myCollider;
    public void DontAutomaticallyFadeAway() { throw new NotImplementedException(); }
    public void ThisOneIsFree() { throw new NotImplementedException(); }
}
