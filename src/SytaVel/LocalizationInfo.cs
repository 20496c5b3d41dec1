/*
 * Asset holding the string tables and starting language; RefreshTables resizes each table to the
 * enum size.
 */
using UnityEngine;
namespace SytaVel {
public class LocalizationInfo : ScriptableObject
{
	public StringTable[] stringTables;	
	public string scriptsDir;
	public string startingLanguage;

	public void RefreshTables ()
	{
		for (int i = 0; i < this.stringTables.Length; i++) {
			this.stringTables [i].RefreshTable ();
		}
	}
}
}
