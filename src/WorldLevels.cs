/*
 * Holds a world's localized title and its level lists. The fixWorld2 menu command renames each
 * level, so level 0 becomes Map2_001, and sets its world index to 1.
 */
using UnityEngine;
using SytaVel;

public class WorldLevels : MonoBehaviour
{
    public Strings worldTitleTag;

	public string worldTitle
	{
		get { return Localization.GetText(worldTitleTag); }
	}
	public LevelInfo[] levels;
	public LevelInfo[] bossLevels;

	[ContextMenu("Fix World 2")]
	public void fixWorld2()
	{
		for (int i = 0; i < levels.Length; i++)
		{
			levels[i].levelFileName = "Map2_0" + ((i + 1).ToString("00"));
			levels[i].worldIndex = 1;
			levels[i].levelIndex = i;
		}
	}
}
