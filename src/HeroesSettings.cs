using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class HeroesSettings : MonoBehaviour
{
    private static HeroesSettings _instance;
    public static HeroesSettings Instance { get { return _instance; } }
    public float CoverDamageK;
}
