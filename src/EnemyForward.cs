using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class EnemyForward : MonoBehaviour
{
    public Transform myTransform;
    public bool IsActive { get { throw new NotImplementedException(); } }
    public void Activate(float extraSpace) { throw new NotImplementedException(); }
    public void CameraMoved(bool isBack) { throw new NotImplementedException(); }
    public void Initialize() { throw new NotImplementedException(); }
}
