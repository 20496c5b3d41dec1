/*
 * Holds hero, gun, cart and enemy tables behind a static Instance that is set in Awake and cleared
 * in OnDestroy. Shield settings arrive through ShieldSettingImported. LoadingDone works out the
 * stat ceilings returned by MaxHealth and the related getters; those stay 0 until it runs.
 */
using UnityEngine;

public class ItemsInfo : MonoBehaviour
{
	private static ItemsInfo _instance;
	public const int HEROES_COUNT = 7;
	public HeroInfo[][] heroesInfo;
	public 	GunInfo[][] 			gunsInfo;
	public		CartInfo[]				cartsInfo;
	public EnemyInfo[] enemiesInfo;

	public Material[] heroesOutfit;
	
	public int[]	heroesLevelfromEditor;
	public int[]	gunsLevelfromEditor;
	
	public string	levelFileNameFromLEvelEditor;
	
	public int		horseLevelFromLevelEditor;
	
	public static ItemsInfo Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake ()
	{
		_instance = this;
	}
	
	void OnDestroy()
	{
		_instance = null;
	}
	
	bool herosLoaded = false;
	bool gunsLoaded = false;
	bool levelsLoaded = false;
	bool shieldLoaded = false;

	float shieldFillMin;
	float shieldFillMax;
	float shieldEmptyMin;
	float shieldEmptyMax;

	float maxShootingSpeed;
	float maxReloadSpeed;
	float maxTurboPower;
	float maxHealth;

	public float ShieldEmptyMax
	{
		get { return shieldEmptyMax; }
	}
	public float ShieldEmptyMin
	{
		get { return shieldEmptyMin; }
	}

	public float ShieldFillMax
	{
		get { return shieldFillMax; }
	}
	public float ShieldFillMin
	{
		get { return shieldFillMin; }
	}

	public void ShieldSettingImported(float fillMin, float fillMax, float emptyMin, float emptyMax)
	{
		shieldFillMin = fillMin;
		shieldFillMax = fillMax;
		shieldEmptyMin = emptyMin;
		shieldEmptyMax = emptyMax;
	}

	public float MaxHealth
	{
		get { return maxHealth; }
	}

	public float MaxTurboPower
	{
		get { return maxTurboPower; }
	}

	public float MaxReloadSpeed
	{
		get { return maxReloadSpeed; }
	}

	public float MaxShootingSpeed
	{
		get { return maxShootingSpeed; }
	}

	public void LoadingDone()
	{
		// Scans the first HEROES_COUNT - 3 = 4 heroes. Shooting speed comes from each hero's last
		// entry and the other stats from entry 4, so every row needs at least five entries. The
		// fields start at 0 and are never reset, so repeated calls only keep or raise the maxima.
		for (int i = 0; i < ItemsInfo.HEROES_COUNT - 3; i++)
		{
			maxShootingSpeed = Mathf.Max(heroesInfo[i][heroesInfo[i].Length - 1].shootingSpeed, maxShootingSpeed);
			maxReloadSpeed = Mathf.Max(heroesInfo[i][4].reloadSpeed, maxReloadSpeed);
			maxTurboPower = Mathf.Max(heroesInfo[i][4].turboPower, maxTurboPower);
			maxHealth = Mathf.Max(heroesInfo[i][4].health, maxHealth);
		}
	}
}
