using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class StoreInnerScene : MonoBehaviour
{
    public Transform contentTransform;
    public bool needsCharacters;
    public Rect scrollArea;
    public void Loaded() { throw new NotImplementedException(); }
    public void ShowScrollPosition(Vector2 pos) { throw new NotImplementedException(); }
    public virtual void SwitchCharacter(int heroIndex) { throw new NotImplementedException(); }
}
