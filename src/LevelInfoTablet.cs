using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class LevelInfoTablet : MonoBehaviour
{
    public TextMesh[] levelTitle;
    public LevelState LevelState { get { throw new NotImplementedException(); } }
    public void BreakTheLock() { throw new NotImplementedException(); }
    public void MoveTheLock() { throw new NotImplementedException(); }
}
