using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class DialogueBox : MonoBehaviour
{
    public delegate void skipDelegate();
    public event DialogueBox.skipDelegate OnSkip;
    public void Activate(string text) { throw new NotImplementedException(); }
    public void Activate(string text, DialogBoxSkipState skipState) { throw new NotImplementedException(); }
    public void Deactivate() { throw new NotImplementedException(); }
    public void SetPosition(AnchorPoint anchor, Vector3 position, bool isUI) { throw new NotImplementedException(); }
    public void SetPosition(AnchorPoint anchor, Vector3 position) { throw new NotImplementedException(); }
    public void WaitForAnAction() { throw new NotImplementedException(); }
}
