using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class LevelGameplay : GameplayBase
{
    private static LevelGameplay _instance;
    public static LevelGameplay Instance { get { return _instance; } }
    public override int GetMaxNumberOfEnemy(EnemyType type) { throw new NotImplementedException(); }
}
