using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class LevelIcon : MonoBehaviour
{
    public Transform centerTransform;
    public LevelInfoTablet infoTablet;
    public ColorButton myButton;
    public GameObject myGameObject;
    public Transform myTransform;
    public void collectinfo() { throw new NotImplementedException(); }
    public float GetWidth() { throw new NotImplementedException(); }
    public void SetLevelState(LevelState state, int stars) { throw new NotImplementedException(); }
    public void SetLevelState(LevelState state) { throw new NotImplementedException(); }
    public void SetTitle(string title) { throw new NotImplementedException(); }
}
