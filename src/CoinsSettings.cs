/*
 * Holds the coin reward for each enemy type, filled by the enemies settings import, and reached
 * through a static instance set in Awake.
 */
using UnityEngine;

public class CoinsSettings : MonoBehaviour
{

    static CoinsSettings _instance;


    public int[] enemyCoins;

	void Awake()
	{
	    _instance = this;
	}
	
	void OnDestroy()
	{
	    _instance = null;
	}

    public static CoinsSettings Instance { get { return _instance; } }


    public int GetCoinsForEnemy(EnemyType type)
    {

        int index = (int) type;
        return enemyCoins[index];
    }

}
