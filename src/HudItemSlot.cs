using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class HudItemSlot : MonoBehaviour
{
    public Transform myTransform;
    public GameObject plusButton;
    public bool DontSave { set { throw new NotImplementedException(); } }
    public int Remaining { set { throw new NotImplementedException(); } }
    public bool RequestForItem() { throw new NotImplementedException(); }
    public void Set(int count) { throw new NotImplementedException(); }
    public void SetAddButtonEnable(bool enable) { throw new NotImplementedException(); }
}
