using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class InGameMenuBase : MonoBehaviour
{
    public delegate void MenuClosed(InGameMenuBase menu);
    public event InGameMenuBase.MenuClosed OnClose;
    public void Activate() { throw new NotImplementedException(); }
    public void Deactivate() { throw new NotImplementedException(); }
}
