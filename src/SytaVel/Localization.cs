/*
 * Keeps one persistent localization object that loads a LocalizationInfo asset from Resources,
 * tracks which of its string tables is selected and returns translated text by enum key. The
 * selection starts at the table whose postfix matches startingLanguage, resolved lazily on first
 * read. ChangeCurrentLanguage switches the selection, remembers the previous index and raises both
 * the table's static event and this object's event.
 */
using UnityEngine;
namespace SytaVel{
public class Localization : MonoBehaviour
{
	private static Localization _instance;
	private int lastLanguageIndex;
	private LocalizationInfo info;


	/// <summary>
	/// Creates the object on first access if no instance has registered itself yet, so the static
	/// calls work without scene setup.
	/// </summary>
	public static Localization Instance {
		get {
			if (_instance == null) {
				GameObject dummyGObject = new GameObject ("Localization");
				Localization localization = dummyGObject.AddComponent<Localization> ();
				localization.Initialize ();
				_instance = localization;
			}
			return _instance;
		}
	}
	void Initialize ()
	{
		info = Resources.Load<LocalizationInfo> ("Localization/Info");
	}

	/// <summary>
	/// Uses the index saved before the last switch; before any switch it is 0, the first table.
	/// </summary>
	public StringTable LastStringTable {
		get { return info.stringTables [lastLanguageIndex];  }
	}

	public event System.Action<string> OnLanguageChanged;

	private void Awake ()
	{
		_instance = this;
		Initialize ();
		DontDestroyOnLoad (this.gameObject);	
	}

    private int selectedLanguageIndex=-1;
	public StringTable CurrentStringTable {
		get 
        {
            // If no postfix matches startingLanguage, the index stays -1 and the array access
            // below throws.
            if (selectedLanguageIndex==-1)
                for (int i = 0; i < info.stringTables.Length; i++)
                {
                    if (info.stringTables[i].languagePostfix.ToLower() == info.startingLanguage.ToLower())
                    {
                        selectedLanguageIndex = i;
                        break;
                    }
                }
            return info.stringTables[selectedLanguageIndex]; 
        }
	}

	public static string GetText (Strings tag)
	{
		return Instance.GetTranslatedText (tag);
	}

	public static void ChangeLanguage (string languageShortName)
	{
		Instance.ChangeCurrentLanguage (languageShortName);
	}

	public string GetTranslatedText (Strings tag)
	{
		// The enum's numeric value is the position in the selected table's strings array.
		int tagInt = (int)tag;
        

		if (CurrentStringTable.strings.Length < tagInt)
			throw new System.IndexOutOfRangeException ();
		return info.stringTables [selectedLanguageIndex].strings [(int)tag];
	}

	public void ChangeCurrentLanguage (string languageShortName)
	{
        Debug.Log("change language to " + languageShortName);
		// Reading the current table first turns the -1 sentinel into the starting language's index.
		StringTable current = CurrentStringTable;
		// Postfixes are tried first and asset names second, so a postfix match wins; with no match
		// in either, the method throws.
		for (int i=0; i< info.stringTables.Length; i++) {
			if (info.stringTables [i].languagePostfix.ToLower () == languageShortName.ToLower ()) {
				lastLanguageIndex = selectedLanguageIndex;
				selectedLanguageIndex = i;
				info.stringTables [i].Choose ();
				if (OnLanguageChanged != null) {
					OnLanguageChanged (info.stringTables [i].languagePostfix);
				}
				return;
			}
		}

		for (int i=0; i< info.stringTables.Length; i++) {
			if (info.stringTables [i].name.ToLower () == languageShortName.ToLower ()) {
				lastLanguageIndex = selectedLanguageIndex;
				selectedLanguageIndex = i;
				info.stringTables [i].Choose ();
				if (OnLanguageChanged != null) {
					OnLanguageChanged (info.stringTables [i].languagePostfix);
				}
				return;
			}
		}

		throw new System.IndexOutOfRangeException ("Language with the name " + languageShortName + " didn't found");
	}
}
}
