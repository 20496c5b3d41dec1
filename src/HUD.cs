using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class HUD : MonoBehaviour
{
    private static HUD _instance;
    public static HUD Instance { get { return _instance; } }
    public HudBar coverBar;
    public HudBar horseBar;
    public HudItemSlot tntSlot;
    public HudItemSlot turboSlot;
    public bool CoverEnable { set { throw new NotImplementedException(); } }
    public bool CoverVisible { set { throw new NotImplementedException(); } }
    public bool HealthVisible { set { throw new NotImplementedException(); } }
    public bool HorseRushEnable { set { throw new NotImplementedException(); } }
    public bool HorseRushVisible { set { throw new NotImplementedException(); } }
    public bool InCover { get { throw new NotImplementedException(); } }
    public bool TNTEnable { set { throw new NotImplementedException(); } }
    public bool TNTVisible { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public bool TurboEnable { set { throw new NotImplementedException(); } }
    public bool TurboVisible { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public void HideCoverBackLight() { throw new NotImplementedException(); }
    public void HideHorseBackLight() { throw new NotImplementedException(); }
    public void SetCoverSettings() { throw new NotImplementedException(); }
    public void ShowCoverBackLight() { throw new NotImplementedException(); }
    public void ShowHorseBackLight() { throw new NotImplementedException(); }
}
