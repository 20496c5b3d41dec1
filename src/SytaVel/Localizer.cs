/*
 * Base for components that redraw on language change: enabling subscribes to the static
 * StringTable event and refreshes at once, and disabling unsubscribes.
 */
using UnityEngine;
namespace SytaVel {
public abstract class Localizer : MonoBehaviour
{
	public abstract void RefreshContent ();

    protected virtual void Start()
    {
       
    }
	void OnEnable ()
	{
		StringTable.OnLanguageChanged += StringTable_OnLanguageChanged;
		RefreshContent ();
	}

	void OnDisable ()
	{
		StringTable.OnLanguageChanged -= StringTable_OnLanguageChanged;
	}

	void StringTable_OnLanguageChanged ()
	{
		RefreshContent ();
	}
}
}
