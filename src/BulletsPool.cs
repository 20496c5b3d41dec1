using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class BulletsPool : MonoBehaviour
{
    private static BulletsPool _instance;
    public static BulletsPool Instance { get { return _instance; } }
    public void ShootBullet(Vector3 from, Hero target, float damage) { throw new NotImplementedException(); }
    public void ShootBullet(Vector3 from, Enemy target, int damage, float scale) { throw new NotImplementedException(); }
}
