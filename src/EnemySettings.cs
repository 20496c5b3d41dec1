/*
 * Hands out spawn positions on ground and air lines and tracks which depth slots on each line are
 * taken, so enemies on the same line are staggered in z. Start gives every line ten slots. The
 * position getters claim the first free slot and return its index, and EnemyDeactivated frees it
 * again using the enemy's line and slot. Reset clears every slot. Show, armadillo and scuba-diver
 * positions are returned exactly as set in the Inspector.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class EnemySettings : MonoBehaviour
{

    static EnemySettings _instance;


    public Vector3[] lines;
    public Vector3[] onAirLines;
    public Vector3 armadilloLine;
    public Vector3 scubadiverLine;
    public int CarrierEnemyCoins;
    public Vector3 showPosition;

    /// <summary>
    /// occupiedLayers[line][slot] is true while an enemy holds that slot; its rows match lines by
    /// index, as airOccupiedLayers' rows match onAirLines.
    /// </summary>
    private bool[][] occupiedLayers;
    private bool[][] airOccupiedLayers;

    public static EnemySettings Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// Both slot arrays stay null until Start runs, which is why EnemyDeactivated checks for null;
    /// each line gets a fixed ten slots.
    /// </summary>
    void Start()
    {
        
        occupiedLayers = new bool[lines.Length][];
        for (int i = 0; i < occupiedLayers.Length; i++)
        {
            occupiedLayers[i] = new bool[10];
        }

        airOccupiedLayers = new bool[onAirLines.Length][];
        for (int i = 0; i < airOccupiedLayers.Length; i++)
        {
            airOccupiedLayers[i] = new bool[10];
        } 
    }



    public void Reset()
    {
        for (int i = 0; i < occupiedLayers.Length; i++)
        {
            for (int j = 0; j < occupiedLayers[i].Length; j++)
            {
                occupiedLayers[i][j] = false;
            }
        }

        for (int i = 0; i < airOccupiedLayers.Length; i++)
        {
            for (int j = 0; j < airOccupiedLayers[i].Length; j++)
            {
                airOccupiedLayers[i][j] = false;
            }
        }
    }

    public Vector3 GetPositionOnGroundRandom(out int lineInex, out int zLayer)
    {
        lineInex = Random.Range(0, lines.Length);

        return GetPositionOnGroundIndex(lineInex, out zLayer);
    }

    public Vector3 GetPositionForShow()
    {
        return showPosition;
    }
    /// <summary>
    /// Claims the lowest free slot and moves z back 2 units per slot: for a line at z 30, slot 0
    /// gives 30 and slot 3 gives 24. If all ten slots are taken, it returns the line's own position
    /// with zLayer 0 and claims nothing.
    /// </summary>
    public Vector3 GetPositionOnGroundIndex(int lineIndex, out int zLayer)
    {
        Vector3 pos = lines[lineIndex];
        zLayer = 0;
        for (int i = 0; i < occupiedLayers[lineIndex].Length; i++)
        {
            if (!occupiedLayers[lineIndex][i])
            {
                zLayer = i;
                pos.z = lines[lineIndex].z - i * 2;
                occupiedLayers[lineIndex][i] = true;
                break;
            }
        }
        return pos;
    }

    public void EnemyDeactivated(Enemy enemy)
    {

        if (occupiedLayers == null || airOccupiedLayers == null)
            return;


        switch (enemy.type)
        {
            case EnemyType.Wizard:

                airOccupiedLayers[0][enemy.ZLayer] = false;

                return;

            case EnemyType.Bird:
                airOccupiedLayers[1][enemy.ZLayer] = false;
                return;

            case EnemyType.Runner:
            case EnemyType.BigRunner:
            case EnemyType.Cow:
            case EnemyType.Hedgehog:
            case EnemyType.Drummer:
            case EnemyType.BigBoss:
            case EnemyType.PiggyBoss:
            case EnemyType.RhinoBoss:
                if (!enemy.IsForShow && enemy.ZLayer != -1)
                {
                    occupiedLayers[enemy.LineIndex][enemy.ZLayer] = false;
                }
                return;
        }

    }

    public Vector3 GetPositionForLineOnAirRandom(bool backOfTheCart, out int lineIndex, out int zLayer)
    {
        lineIndex = Random.Range(0, onAirLines.Length);

        return GetPositionForLineOnAir(lineIndex, backOfTheCart, out zLayer);
    }

    public Vector3 GetPositionForLineOnAir(int lineIndex, bool backOfTheCart, out int zLayer)
    {
        Vector3 pos = onAirLines[lineIndex];
        zLayer = -1;
        float zdepth = lineIndex == 0 ? 62 : 55;

        for (int i = 0; i < airOccupiedLayers[lineIndex].Length; i++)
        {
            if (!airOccupiedLayers[lineIndex][i])
            {
                zLayer = i;
                pos.z = zdepth - i * 2;
                airOccupiedLayers[lineIndex][i] = true;
                break;
            }
        }
        return pos;
    }

    public Vector3 GetPositionForArmadillo()
    {
        return armadilloLine;
    }

    public Vector3 GetPositionForScubadiver()
    {
        return scubadiverLine;
    }
}
