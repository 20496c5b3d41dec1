/*
 * Holds a level's identity and its saved stars, time and high score, persisted in PlayerPrefs
 * under keys built from the world and level indices. Load must run before the properties reflect
 * stored progress.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo
{
  public string levelTitle;
  public string levelFileName;

  public GameplayType type;
  public int worldIndex;
  public int levelIndex;

  [HideInInspector]
  private int stars;
  [HideInInspector]
  private int time;
  [HideInInspector]
  private int highscore;
  
  
  public int Highscore 
  {
	get
	{
		return highscore;
	}
	set
	{
		highscore = value;
	}
  }
  public int Time 
  {
	get
	{
		return time;
	}
	set
	{
		time = value;
	}
  }
  public int Stars 
  {
	get
	{
		return stars;
	}
	set
	{
		stars = value;
	}
  }

  public bool IsTutorial ()
  {
	return IsTutorial (type);
  }

  /// <summary>
  /// Treats every tutorial gameplay type as a tutorial; other types return false.
  /// </summary>
  public static bool IsTutorial (GameplayType type)
  {
	  return type == GameplayType.HealthTutorial ||
		   type == GameplayType.TNTTurotial ||
		   type == GameplayType.TurboTutorial ||
		   type == GameplayType.Tutorial;
  }

  public void Save ()
  {
	  // For world 2, level 5 the keys are "lvl2-5-stars", "lvl2-5-time" and "lvl2-5-hs".
	  PlayerPrefs.SetInt (string.Format ("lvl{0}-{1}-stars",worldIndex,levelIndex),Stars);
	  PlayerPrefs.SetInt (string.Format ("lvl{0}-{1}-time",worldIndex,levelIndex),Time);
	  PlayerPrefs.SetInt (string.Format ("lvl{0}-{1}-hs",worldIndex,levelIndex),Highscore);
  }

  public void Load ()
  {
	  // Missing keys default to 0, so an unplayed level loads with no stars and counts as not
	  // done.
	  stars = PlayerPrefs.GetInt (string.Format ("lvl{0}-{1}-stars",worldIndex,levelIndex),0);
	  time = PlayerPrefs.GetInt (string.Format ("lvl{0}-{1}-time",worldIndex,levelIndex),0);
	  highscore = PlayerPrefs.GetInt (string.Format ("lvl{0}-{1}-hs",worldIndex,levelIndex),0);
  }

  /// <summary>
  /// A level counts as done once it has at least one star.
  /// </summary>
  public bool IsDone ()
  {
	  return stars > 0;
  }
}
