/*
 * Shows the settings panel: SFX and music sliders tied to GameController's volumes, a version
 * label and a credits window. Opening credits hides the settings content, and Close first returns
 * from credits before closing the panel. Deactivate hides the panel and raises OnClose.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using SytaVel;

public class SettingsWindow : MonoBehaviour
{
	public event Action OnClose;
	public GameObject myGameObject;
	public GameObject contentGameObject;
	public AudioSource sfxTest;
    public Slider sfxSlider;
    public Slider musicSlider;

	public CreditsWindow credits;

	public TextLocalizer versionText;
	public Mask mask;

	public void Activate()
	{
		sfxSlider.value = GameController.Instance.GetSFXVolume();
		musicSlider.value = GameController.Instance.GetMusicVolume();
		contentGameObject.SetActive(true);
		credits.Deactivate();
		string version = Application.version;
		// With the fa string table, dots in the version become slashes, so 1.2.3 shows as 1/2/3.
		if (SytaVel.Localization.Instance.CurrentStringTable.languagePostfix == "fa")
		{
			version = version.Replace(".", "/");
		}
		versionText.data = new string[] { version };
		myGameObject.SetActive(true);
	}

    public void CreditsButton_Click()
    {
		GameController.Instance.PlayClickSound();
		contentGameObject.SetActive(false);
		credits.Activate();
    }

    public void CloseButton_Click()
    {
		GameController.Instance.PlayClickSound();
		if (credits.IsActive)
		{
			contentGameObject.SetActive(true);
			credits.Deactivate();
		}
		else
			Deactivate();
    }

    public void musicSlider_OnValueChanged()
    {
		GameController.Instance.SetMusicVolume(musicSlider.value);
    }

	public void sfxSlider_OnValueChanged()
	{
		// Plays the test sound only when it is not already playing, so moving the slider does not
		// restart it at every step.
		if (!sfxTest.isPlaying)
		{
			sfxTest.Play();			
		}
		GameController.Instance.SetSFXVolume(sfxSlider.value);
	}

	public void Deactivate()
	{
		myGameObject.SetActive(false);
		if (OnClose != null)
		{
			OnClose();
		}
	}
}
