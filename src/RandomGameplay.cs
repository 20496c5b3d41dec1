using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class RandomGameplay : GameplayBase
{
    private static RandomGameplay _instance;
    public static RandomGameplay Instance { get { return _instance; } }
    public override int GetMaxNumberOfEnemy(EnemyType type) { throw new NotImplementedException(); }
}
