/*
 * Keeps the player's saved progress and purchases, backed by PlayerPrefs. Start allocates the
 * hero, indian, ride, outfit and gun arrays and then calls _Load. _Load fills them and also loads
 * every LevelInfo in GameController's worlds, so GameController.Instance must already exist by
 * then. Counters such as coins and TNTs are read and written straight through PlayerPrefs. The
 * arrays and the bit flag live in memory, and most setters call _Save, which rewrites every key at
 * once. The static Instance is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

public class Informations : MonoBehaviour
{
	static Informations _instance;
	
	/// <summary>
	/// Four entries, one level per hero, saved under the keys h00 to h03.
	/// </summary>
	int[]				heroesLevel;
    BitwiseFlag			heroesPresence;
	/// <summary>
	/// Three slots. GetIndianState(Heros) reaches a slot by subtracting 4 from the hero's enum
	/// value.
	/// </summary>
	SelectableItemState[] indians;
	SelectableItemState[] rides;
	/// <summary>
	/// Indexed [hero][item], four heroes by five items. After a SetSelected call with an index in
	/// range, exactly one item per hero is Selected.
	/// </summary>
	SelectableItemState[][] outfits;
	SelectableItemState[][] guns;
	/// <summary>
	/// Bits 0 to 4 hold HUD visibility, bits 5 to 7 hold tutorial completion, and bits from 15 up
	/// hold free-coin collection. The whole flag is saved as one int under _hud.
	/// </summary>
	BitwiseFlag flag;
	UnlockHeroesLevel[] unlockItemLevels;
	/// <summary>
	/// Together with lastLevelFinished, marks the furthest finished level. A missing llf key loads
	/// as -1, meaning no level of that world is finished yet.
	/// </summary>
	int					lastWorldFinished;
	int					lastLevelFinished;
	/// <summary>
	/// The HelpHero value from just before the last change. It is set only by HelpHero's setter and
	/// is never saved.
	/// </summary>
	int					lastHelpHero;
	
	public static Informations Instance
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
	
	public int Coins
	{
		get
		{
			return PlayerPrefs.GetInt("coins", 0);
		}
		set
		{
			PlayerPrefs.SetInt("coins", value);
		}
	}
	
	public int LastWorldFinished
	{
		get
		{
			return lastWorldFinished;
		}
        set
        {
            lastWorldFinished = value;
        }
	}
	
	public int LastLevelFinished
	{
		get
		{
			return lastLevelFinished;
		}
		set
		{
			lastLevelFinished = value;
		}
	}
	
	/// <summary>
	/// Once the finished level is the final one of its world, the next world counts as open. For a
	/// world of 10 levels, lastLevelFinished 9 returns lastWorldFinished + 1, while 8 stays in the
	/// same world.
	/// </summary>
	public int LastWorldOpened
	{
		get
		{
            if (lastLevelFinished >= GameController.Instance.worlds[lastWorldFinished].levels.Length - 1)
			{
				return lastWorldFinished + 1;
			}
			return lastWorldFinished;
		}
	}

	public int LastHelpHero
	{
		get
		{
			return lastHelpHero;
		}
	}
	
	public int HelpHero
	{
		get
		{
			return PlayerPrefs.GetInt("hlphero", -1);
		}
		set
		{
			// Stores the old value before overwriting it, so LastHelpHero reports the previous
			// choice. -1 comes back when nothing was ever stored.
			lastHelpHero = HelpHero;
			PlayerPrefs.SetInt("hlphero", value);
		}
	}
	
	/// <summary>
	/// Follows the same rule as LastWorldOpened. After a world's final level the next world starts
	/// at level 0; otherwise the next level opens. On a fresh save lastLevelFinished is -1, which
	/// gives level 0.
	/// </summary>
	public int LastLevelOpened
	{
		get
		{
            if (lastLevelFinished >= GameController.Instance.worlds[lastWorldFinished].levels.Length - 1)
			{
				return 0;
			}
			return lastLevelFinished + 1;
		}
	}
	
	public bool IsLeadingLevel
	{
		get
		{
			return IsThisLeadingLevel(GameController.Instance.WorldIndex, GameController.Instance.LevelIndex);
		}
	}
	
	/// <summary>
	/// GetInt with no default returns 0 for a missing key. The same holds for Turbos and
	/// HealthAidBoxes.
	/// </summary>
	public int TNTs
	{
		get
		{
			return PlayerPrefs.GetInt("tnts");
		}
		set
		{
			PlayerPrefs.SetInt("tnts", value);
		}
	}
	
	public int Turbos
	{
		get
		{
			return PlayerPrefs.GetInt("turbos");
		}
		set
		{
			PlayerPrefs.SetInt("turbos", value);
		}
	}
	
	public int HealthAidBoxes
	{
		get
		{
			return PlayerPrefs.GetInt("healthboxes");
		}
		set
		{
			PlayerPrefs.SetInt("healthboxes", value);
		}
	}

	/// <summary>
	/// The leading level is the one right after the furthest finished level.
	/// </summary>
	public bool IsThisLeadingLevel(int worldIndex, int levelIndex)
	{
		return LastWorldOpened == worldIndex && LastLevelOpened == levelIndex;
	}

	// Use this for initialization
	void Start ()
	{
        // The arrays must exist before _Load fills them and before any _Save, which reads every
        // one of them.
        heroesPresence = new BitwiseFlag();
		heroesLevel = new int[4];
		
		indians = new SelectableItemState[3];
		rides = new SelectableItemState[5];
		
		outfits = new SelectableItemState[4][];
		
		for (int i = 0; i < outfits.Length; i++)
		{
			outfits[i] = new SelectableItemState[5];
		}
		
		guns = new SelectableItemState[4][];
		
		for (int i = 0; i < guns.Length; i++)
		{
			guns[i] = new SelectableItemState[5];
		}
		
		_Load();
		
	}


    void _Save()
	{
        // Writes the whole state in one pass. Each key name here must match the one read back in
        // _Load.
        PlayerPrefs.SetInt("heroespresence", heroesPresence.ToInt());

		for (int i = 0; i < heroesLevel.Length; i++)
		{
			PlayerPrefs.SetInt("h0" + i, heroesLevel[i]);
		}
		
		for (int i = 0; i < indians.Length; i++)
		{
			PlayerPrefs.SetInt("ind0" + i, (int)indians[i]);
		}
		
		for (int i = 0; i < rides.Length; i++)
		{
			PlayerPrefs.SetInt("ride0" + i, (int)rides[i]);
		}
		
		for (int i = 0; i < outfits.Length; i++)
		{
			for (int j = 0; j < outfits[i].Length; j++)
			{
				PlayerPrefs.SetInt(string.Format("outf{0}-{1}", i, j), (int)outfits[i][j]);
			}
		}
		
		for (int i = 0; i < guns.Length; i++)
		{
			for (int j = 0; j < guns[i].Length; j++)
			{
				PlayerPrefs.SetInt(string.Format("guns{0}-{1}", i, j), (int)guns[i][j]);
			}
		}
		
		PlayerPrefs.SetInt("lwf", lastWorldFinished);
		PlayerPrefs.SetInt("llf", lastLevelFinished);
        if (flag == null) Debug.Log("flag null");
		PlayerPrefs.SetInt("_hud", flag.ToInt());
	}
	
	void _Load()
	{
        heroesPresence.FromInt(PlayerPrefs.GetInt("heroespresence"));
        // Hero 0 is set unlocked after every load, whatever was stored.
        heroesPresence[0] = true;
		for (int i = 0; i < heroesLevel.Length; i++)
		{
			heroesLevel[i] = PlayerPrefs.GetInt("h0" + i, 0);
		}
		
		for (int i = 0; i < indians.Length; i++)
		{
			indians[i] = (SelectableItemState)PlayerPrefs.GetInt("ind0" + i, 0);
		}
		
		for (int i = 0; i < rides.Length; i++)
		{
			rides[i] = (SelectableItemState)PlayerPrefs.GetInt("ride0" + i, 0);
		}
		
		for (int i = 0; i < outfits.Length; i++)
		{
			for (int j = 0; j < outfits[i].Length; j++)
			{
				outfits[i][j] = (SelectableItemState)PlayerPrefs.GetInt(string.Format("outf{0}-{1}", i, j), 0);
			}
		}
		
		for (int i = 0; i < guns.Length; i++)
		{
			for (int j = 0; j < guns[i].Length; j++)
			{
				guns[i][j] = (SelectableItemState)PlayerPrefs.GetInt(string.Format("guns{0}-{1}", i, j), 0);
			}
		}
		
		// Missing keys start the player at world 0 with no level finished.
		LastWorldFinished = PlayerPrefs.GetInt("lwf", 0);
		lastLevelFinished = PlayerPrefs.GetInt("llf", -1);
		// flag is created here and not in Start, so _Save depends on _Load having run first.
		flag = new BitwiseFlag();
		flag.FromInt(PlayerPrefs.GetInt("_hud"));

		// Each LevelInfo in every world loads its own saved data.
		for (int i = 0; i < GameController.Instance.worlds.Length; i++)
		{
			for (int j = 0; j < GameController.Instance.worlds[i].levels.Length; j++)
			{
                GameController.Instance.worlds[i].levels[j].Load();
			}
		}
    }
	
	/// <summary>
	/// Reads PlayerPrefs again into the existing arrays. A LastWorldFinished or LastLevelFinished
	/// set through its property does not save itself, so that value is lost unless a _Save ran
	/// afterwards.
	/// </summary>
	public void Reload()
	{
		_Load();
	}
	
	public void Save()
	{
		_Save();
	}

	/// <summary>
	/// Passes the value to the HUD when one exists, then stores bit 4 and saves. The other
	/// visibility properties work the same way with bits 0 to 3.
	/// </summary>
	public bool HealthVisible
	{
		get
		{
			return flag[4];
		}
		set
		{
			if (HUD.Instance != null)
			{
				HUD.Instance.HealthVisible = value;
			}
			flag[4] = value;
			_Save();
		}
	}
	
	public bool HorseRushVisible
	{
		get
		{
			return flag[0];
		}
		set
		{
			if (HUD.Instance != null)
			{
				HUD.Instance.HorseRushVisible = value;
			}
			flag[0] = value;
			_Save();
		}
	}
	
	public bool CoverVisible
	{
		get
		{
			return flag[1];
		}
		set
		{
			if (HUD.Instance != null)
			{
				HUD.Instance.CoverVisible = value;
			}
			flag[1] = value;
			_Save();
		}
	}
	
	public bool TNTVisible
	{
		get
		{
			return flag[2];
		}
		set
		{
			if (HUD.Instance != null)
			{
				HUD.Instance.TNTVisible = value;
			}
			flag[2] = value;
			_Save();
		}
	}
	
	public bool TurboVisible
	{
		get
		{
			return flag[3];
		}
		set
		{
			if (HUD.Instance != null)
			{
				HUD.Instance.TurboVisible = value;
			}
			flag[3] = value;
			_Save();
		}
	}


	/// <summary>
	/// The tutorial flags leave the HUD alone; they only store their bit and save.
	/// </summary>
	public bool HealthTutorialDone
	{
		get { return flag[7]; }
		set
		{
			flag[7] = value;
			_Save();
		}
	}

	public bool TNTTutorialDone
	{
		get { return flag[5]; }
		set
		{
			flag[5] = value;
			_Save();
		}
	}

	public bool TurboTutorialDone
	{
		get { return flag[6]; }
		set
		{
			flag[6] = value;
			_Save();
		}
	}
	
	public bool IsIndian(Heros hero)
	{
        return hero == Heros.WhiteCloud || hero == Heros.StaresALot || hero == Heros.LittleTiredWolf;
	}

	public bool IsHeroUnlocked(Heros hero)
	{
		return IsHeroUnlocked((int)hero);
	}
	
	public bool IsHeroUnlocked(int index)
	{
        // Hero 0's bit is set on every load.
        return heroesPresence[index];
	}
	
	public void UnlockHero(Heros hero)
	{
		UnlockHero((int)hero);
	}
	
	public void UnlockHero(int index)
	{
        heroesPresence[index] = true;
		_Save();
	}

    public LevelInfo GetLevelInfo(int worldIndex, int levelIndex)
	{
        return GameController.Instance.worlds[worldIndex].levels[levelIndex];
	}
	
	public bool IsLevelDone(int worldIndex, int levelIndex)
	{
		// Indices past the last world or level return false, and so does a null entry. A level
		// counts as done once it has more than zero stars.
		if (worldIndex >= GameController.Instance.worlds.Length || levelIndex >= GameController.Instance.worlds[worldIndex].levels.Length)
		{
			return false;
		}
		if (GameController.Instance.worlds[worldIndex].levels[levelIndex] == null)
		{
			return false;
		}
		return GameController.Instance.worlds[worldIndex].levels[levelIndex].Stars > 0;
	}

	public int GetLevelStars(int worldIndex, int levelIndex)
	{
        return GameController.Instance.worlds[worldIndex].levels[levelIndex].Stars;
    }

	public void SetLevelInfo(int worldIndex, int levelIndex, int stars, float time, int score)
	{
        // Stars and time are overwritten on every call, with time cut to an int (12.9 becomes 12).
        // The highscore only ever rises. LevelInfo.Save then saves the entry.
        GameController.Instance.worlds[worldIndex].levels[levelIndex].Stars = stars;
        GameController.Instance.worlds[worldIndex].levels[levelIndex].Time = (int)time;
		if (score > GameController.Instance.worlds[worldIndex].levels[levelIndex].Highscore)
		{
            GameController.Instance.worlds[worldIndex].levels[levelIndex].Highscore = score;
        }
        GameController.Instance.worlds[worldIndex].levels[levelIndex].Save();
	}

	/// <summary>
	/// Progress only moves forward. After world 2 level 0, finishing world 1 level 3 changes
	/// nothing, while world 2 level 1 raises only the level.
	/// </summary>
	public void LevelFinishedSuccessfully(int worldIndex, int levelIndex)
	{
		if (worldIndex > lastWorldFinished)
		{
			LastWorldFinished = worldIndex;
			LastLevelFinished = levelIndex;
			_Save();
		}
		else if (worldIndex == lastWorldFinished && levelIndex > lastLevelFinished)
		{
			LastLevelFinished = levelIndex;
			_Save();
		}
	}
	
	public int GetHeroLevel(Heros hero)
	{
		return GetHeroLevel((int)hero);
	}
	
	public int GetHeroLevel(int heroIndex)
	{
		// A hero index outside the four stored levels reads as level 0.
		if (heroIndex < 0 || heroIndex >= heroesLevel.Length)
		{
			return 0;
		}
		return heroesLevel[heroIndex];
	}
	
	public void SetHeroLevel(Heros hero, int level)
	{
		SetHeroLevel((int)hero, level);
	}
	
	public void SetHeroLevel(int heroIndex, int level)
	{
		heroesLevel[heroIndex] = level;
		_Save();
	}
	
	public int GetSelectedGunLevel(Heros hero)
	{
		return GetSelectedGunLevel((int)hero);
	}
	
	public int GetSelectedGunLevel(int heroIndex)
	{
		if (heroIndex < 0 || heroIndex >= guns.Length)
		{
			return 0;
		}

		for (int i = 0; i < guns[heroIndex].Length; i++)
		{
			if (guns[heroIndex][i] == SelectableItemState.Selected)
			{
				return i;
			}
		}
		// When no gun is Selected, slot 0 becomes Selected and everything is saved, so this getter
		// can write to PlayerPrefs.
		SetSelectedGunLevel(heroIndex, 0);
		return 0;
	}
	
	public void SetSelectedGunLevel(Heros hero, int gunLevel)
	{
		SetSelectedGunLevel((int)hero, gunLevel);
	}
	
	public void SetSelectedGunLevel(int heroIndex, int gunLevel)
	{
		// Marks gunLevel as Selected whatever its earlier state and turns any other Selected entry
		// into Unlocked. Locked entries stay Locked. A gunLevel outside 0 to 4 leaves no entry
		// Selected.
		for (int i = 0; i < guns[heroIndex].Length; i++)
		{
			if (i == gunLevel)
			{
				guns[heroIndex][i] = SelectableItemState.Selected;
			}
			else
			{
				if (guns[heroIndex][i] == SelectableItemState.Selected)
				{
					guns[heroIndex][i] = SelectableItemState.Unlocked;
				}
			}
		}
		_Save();
	}
	
	public SelectableItemState GetGunState(int heroIndex, int gunIndex)
	{
		return guns[heroIndex][gunIndex];
	}
	
	public int GetSelectedOutfitIndex(Heros hero)
	{
		return GetSelectedOutfitIndex((int)hero);
	}
	
	public int GetSelectedOutfitIndex(int heroIndex)
	{
		if (heroIndex < 0 || heroIndex >= outfits.Length)
		{
			return 0;
		}
		
		for (int i = 0; i < outfits[heroIndex].Length; i++)
		{
			if (outfits[heroIndex][i] == SelectableItemState.Selected)
			{
				return i;
			}
		}
		// Like the gun getter, selects and saves slot 0 when none is Selected.
		SetSelectedOutfitIndex(heroIndex, 0);
		return 0;
	}
	
	public void SetSelectedOutfitIndex(Heros hero, int outfitIndex)
	{
		SetSelectedOutfitIndex((int)hero, outfitIndex);
	}
	
	public void SetSelectedOutfitIndex(int heroIndex, int outfitIndex)
	{
		for (int i = 0; i < outfits[heroIndex].Length; i++)
		{
			if (i == outfitIndex)
			{
				outfits[heroIndex][i] = SelectableItemState.Selected;
			}
			else
			{
				if (outfits[heroIndex][i] == SelectableItemState.Selected)
				{
					outfits[heroIndex][i] = SelectableItemState.Unlocked;
				}
			}
		}
		_Save();
	}
	
	public SelectableItemState GetOutfitState(int heroIndex, int outfitIndex)
	{
		return outfits[heroIndex][outfitIndex];
	}
	
	public int GetSelectedHorseLevel()
	{
		for (int i = 0; i < rides.Length; i++)
		{
			if (rides[i] == SelectableItemState.Selected)
			{
				return i;
			}
		}
		// Selects and saves ride 0 when no ride is Selected.
		SetSelectedHorseLevel(0);
		return 0;
	}
	
	public void SetSelectedHorseLevel(int horseLevel)
	{
		for (int i = 0; i < rides.Length; i++)
		{
			if (i == horseLevel)
			{
				rides[i] = SelectableItemState.Selected;
			}
			else
			{
				if (rides[i] == SelectableItemState.Selected)
				{
					rides[i] = SelectableItemState.Unlocked;
				}
			}
		}
		_Save();
	}
	
	public SelectableItemState GetHorseState(int horseLevel)
	{
		return rides[horseLevel];
	}
	
	public int GetSelectedIndianIndex()
	{
        for (int i = 0; i < indians.Length; i++)
		{
			if (indians[i] == SelectableItemState.Selected)
			{
				return i;
			}
		}
		// Selects indian 0 when none is Selected, which also sets HelpHero.
		SetSelectedIndian(0);
		return 0;
	}
	
	public void SetSelectedIndian(int indianIndex)
	{
		for (int i = 0; i < indians.Length; i++)
		{
			if (i == indianIndex)
			{
				indians[i] = SelectableItemState.Selected;
			}
			else
			{
				if (indians[i] == SelectableItemState.Selected)
				{
					indians[i] = SelectableItemState.Unlocked;
				}
			}
		}
		// Help hero ids follow the four main heroes, so indianIndex 1 stores 5. This matches the 4
		// subtracted in GetIndianState.
		HelpHero = 4 + indianIndex;
		_Save();
	}
	
	public SelectableItemState GetIndianState(Heros hero)
	{
		// Any hero outside the three indians reports Locked.
		if (!IsIndian(hero))
		{
			return SelectableItemState.Locked;
		}
		int heroIndex = (int) hero;
		int indiansStartIndex = 4;
		return GetIndianState(heroIndex - indiansStartIndex);
	}

	public SelectableItemState GetIndianState(int indianIndex)
	{
		return indians[indianIndex];
	}

	public bool IsThisWorldOpen(int world)
	{
        // World 0 is always open. Any other world opens once its own first level or the previous
        // world's last level is done.
        if (world == 0) return true;
        if (GameController.Instance.worlds[world].levels[0].IsDone()) return true;
        if (GameController.Instance.worlds[world - 1].levels[GameController.Instance.worlds[world - 1].levels.Length - 1].IsDone()) return true;
        return false;
    }

    public void FreeCoinsCollected(FreeCoinItemType item)
    {
        // Each FreeCoinItemType value has its own bit from 15 up; an item with value 2 uses bit
        // 17.
        flag[15 + (int)item] = true;
        _Save();
    }

    public bool IsFreeCoinsAvailable(FreeCoinItemType item)
    {
        return !flag[15 + (int)item];
    }
}
