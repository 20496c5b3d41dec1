/*
 * A per-language asset of strings and font. Choose makes it the static current table, remembers
 * the previous one and raises the shared event.
 */
using System;
using UnityEngine;

namespace SytaVel {
[CreateAssetMenu(menuName = "String Table")]
public class StringTable : ScriptableObject
{

	public string languagePostfix;
	public Font defaultFont;
    public bool isRightToLeft;
	
	public String[] strings;
	public float defaultFontSize=14;



	static StringTable instance;
	static StringTable lastStringTable;

	public static StringTable Instance {
		get { return instance; }
	}

	public static StringTable LastStringTable {
		get { return lastStringTable; }
	}

	public void Choose ()
	{
		lastStringTable = instance;
		instance = this;
		if (OnLanguageChanged != null) {
			OnLanguageChanged ();
		}
	}

	public static event Action OnLanguageChanged;

	public string GetText (Strings key)
	{
		int keyValue = (int)key;

		// Keys past the end yield a placeholder naming the table instead of throwing.
		if (keyValue >= strings.Length) {
			return "NOT_IN_" + name + "_STRING_TABLE";
		}
		return strings [(int)key];
	}

	/// <summary>
	/// Grows strings to Strings.LastOne entries and keeps existing ones: 3 entries and a count of 5
	/// give 5 slots, with the last two null. It never shrinks.
	/// </summary>
	public void RefreshTable ()
	{	Debug.Log (name + " refreshed");
		int count =(int)Strings.LastOne;

		if (strings == null || strings.Length == 0) {
			strings = new String[count];
		} else if (strings.Length < count) {
			String[] enlarged = new String[count];
			for (int i=0; i< strings.Length; i++) {
				enlarged [i] = strings [i];
			}
			strings = enlarged;
		}
	}
}
}
