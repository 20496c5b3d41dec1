using SytaVel;
using UnityEngine;

/// <summary>
/// The result of a level: stars, time and coins taken, with buttons to play it again or go on to
/// the levels map.
/// </summary>
public class ScoreTablet : MonoBehaviour
{
    public GameObject panel;
    public TextMesh titleText;
    public TextMesh starsText;
    public TextMesh timeText;
    public TextMesh coinsText;
    public ColorButton restartButton;
    public ColorButton continueButton;

    void Start()
    {
        restartButton.OnPressed += restartButton_OnPressed;
        continueButton.OnPressed += continueButton_OnPressed;
    }

    public void Activate()
    {
        GameplayController gameplay = GameplayController.Instance;
        titleText.text = gameplay.Won ? Localization.GetText(Strings.SURVIVED) : string.Empty;
        starsText.text = gameplay.Stars.ToString();
        timeText.text = string.Format("{0}:{1:00}", gameplay.LevelTime / 60, gameplay.LevelTime % 60);
        coinsText.text = GeneralSettings.GetNumberWithCommas(gameplay.CollectedCoins);
        panel.SetActive(true);
    }

    void restartButton_OnPressed(ColorButton button)
    {
        Time.timeScale = 1;
        SceneManager.Instance.RestartLevel();
    }

    void continueButton_OnPressed(ColorButton button)
    {
        Time.timeScale = 1;
        SceneManager.Instance.LoadSceneWithAd(SceneType.LevelsMap);
    }
}
