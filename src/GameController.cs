/*
 * Keeps one persistent controller that runs startup loading, tracks the chosen world and level,
 * and handles menu music, volume and UI sounds. Start asks SettingsImporter for five settings
 * files, plus level editor files in the editor version, and each completion callback increments
 * Loading. Loading updates the percent text and, once the expected count is reached, tells
 * ItemsInfo and SceneManager that loading is done and opens the editor's level, a test level or
 * the title menu. worldIndex and levelIndex, set from outside, pick the entry that CurrentLevel
 * and CurrentLevelFileName return. Menu music fades are a small state machine: PlayMenuMusic and
 * StopMenuMusic set the state, and Update moves the volume each frame.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the first Awake and after
    /// the object is destroyed.
    /// </summary>
    private static GameController _instance;
    public static GameController Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// When testLevelName is not empty, finishing the load opens that scene with world 0 and level
    /// testLevelIndex instead of the title menu.
    /// </summary>
    public static string testLevelName;
    public static int testLevelIndex;

    /// <summary>
    /// Filled in when loading finishes in the editor version, and returned by CurrentLevel in that
    /// version.
    /// </summary>
    public LevelInfo levelEditorLevel;

    public TextMesh loadingPercentText;
    //Debug Text
    public Text tt;
    public Text langText;

    //Levels and world data
    public WorldLevels[] worlds;
    public SimulationMode simulationMode;
    public Text levelfilenameText;


    public AudioSource menuMusic;
    public AudioSource generalPlayer;
    public AudioClip clickSound;
    public AudioClip backSound;

    public AudioMixer masterMixer;
    public AudioMixer sfxMixer;

    /// <summary>
    /// The range the slider value 0 to 1 is mapped onto for the mixers' "Vol" parameter; with -80
    /// and 0, a value of 0.5 sets -40.
    /// </summary>
    public float minVolume;
    public float maxVolume;

    /// <summary>
    /// Taken in Start from the first SceneManager video entry of type IndiansIntro; stays 0 if
    /// there is none.
    /// </summary>
    private int IndiansLevelIndex;


    //محل لودینگ (روی منوی اصلی)
    private int loading;

    #region World Index
    public int worldIndex;
    /// <summary>
    /// Stays -1 until SetLevelIndex or the loading code sets a level.
    /// </summary>
    public int levelIndex = -1;
    #endregion

    private void Awake()
    {
        _instance = this;
        // Keeps this object alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }
    private void OnDestroy()
    {
        _instance = null;
    }

    public bool IsPassedFromIndiansLevel()
    {
        // True once any world after world 0 is opened, or a later level in world 0 is; with
        // IndiansLevelIndex 3, LastLevelOpened 4 gives true.
        return Informations.Instance.LastWorldOpened > 0 || Informations.Instance.LastLevelOpened > IndiansLevelIndex;
    }

    public bool IsThisIndiansLevel()
    {
        return worldIndex == 0 && levelIndex == IndiansLevelIndex;
    }

    public bool IsIndiansLevelIsLeadingLevel()
    {
        return Informations.Instance.IsThisLeadingLevel(0, IndiansLevelIndex);
    }

    public void PlayMenuMusic(float fadeTime = 0)
    {
        // Music that is already playing is left alone, so a call during a FadeToStop does not
        // cancel that fade.
        if (menuMusic.isPlaying)
            return;
        if (fadeTime == 0)
        {
            menuMusic.volume = 1;
            menuMusic.Play();
            musicState = MenuMusicState.Playing;
        }
        else
        {
            musicTime = 0;
            musicFadeDuration = fadeTime;
            musicState = MenuMusicState.FadeToPlay;
            // Starts silent, and Update raises the volume to 1 over fadeTime seconds.
            menuMusic.volume = 0;
            menuMusic.Play();
        }
    }

    public void StopMenuMusic(float fadeTime = 0)
    {
        if (fadeTime == 0)
        {
            menuMusic.Stop();
            musicState = MenuMusicState.None;
        }
        else
        {
            // The music keeps playing here; Update lowers the volume and stops it when the fade
            // ends.
            musicTime = 0;
            musicFadeDuration = fadeTime;
            musicState = MenuMusicState.FadeToStop;
        }
    }

    private int GetLoadingCount()
    {
        // The editor version waits for one more callback, EditorFileLoaded.
        if (IsEditorVersion())
            return 6;

        return 5;
    }

    private int Loading
    {
        get { return loading; }
        set
        {
            loading = value;
            int loadingCount = GetLoadingCount();
            // With 3 of 5 callbacks done, this shows 60%.
            loadingPercentText.text = Mathf.RoundToInt(((float)loading / loadingCount) * 100) + "%";

            // An equality check, so the finishing steps run only when the count is hit exactly.
            if (loading == loadingCount)
            {
                ItemsInfo.Instance.LoadingDone();
                SceneManager.Instance.SceneLoaded(null);
                if (Instance.IsEditorVersion())
                {
                    //AFTER LOADING IS FINISHED
                    //for level editor
                    levelfilenameText.text = ItemsInfo.Instance.levelFileNameFromLEvelEditor;
                    levelEditorLevel.levelTitle = ItemsInfo.Instance.levelFileNameFromLEvelEditor;
                    levelEditorLevel.levelFileName = ItemsInfo.Instance.levelFileNameFromLEvelEditor;
                    levelEditorLevel.type = GameplayType.Designed;
                    // The level file name doubles as the level index; a name that is not a number
                    // falls back to 7.
                    if (!int.TryParse(levelEditorLevel.levelFileName, out levelIndex))
                        levelIndex = 7;

                    SceneManager.Instance.LoadScene(SceneType.Gameplay);
                }
                else
                {
                    if (string.IsNullOrEmpty(testLevelName))
                        SceneManager.Instance.LoadScene(SceneType.TitleMenu);
                    else
                    {
                        worldIndex = 0;
                        levelIndex = testLevelIndex;
                        SceneManager.Instance.LoadScene(testLevelName);
                    }
                }
            }
        }
    }
    public float GetMusicVolume()
    {
        return PlayerPrefs.GetFloat("musicvol", 1);
    }

    public float GetSFXVolume()
    {
        return PlayerPrefs.GetFloat("sfxvol", 1);
    }

    public void SetMusicVolume(float value)
    {
        PlayerPrefs.SetFloat("musicvol", value);
        // The raw slider value is saved; Mathf.Lerp clamps it to 0..1 before mapping it to the
        // mixer range.
        masterMixer.SetFloat("Vol", Mathf.Lerp(minVolume, maxVolume, value));
    }

    public void SetSFXVolume(float value)
    {
        PlayerPrefs.SetFloat("sfxvol", value);
        sfxMixer.SetFloat("Vol", Mathf.Lerp(minVolume, maxVolume, value));
    }


    public bool IsEditorVersion()
    {
        // True on any Windows standalone player, or in the Windows editor when simulationMode is
        // Editor.
        return (Application.platform == RuntimePlatform.WindowsPlayer ||
            (simulationMode == SimulationMode.Editor && Application.platform == RuntimePlatform.WindowsEditor));
    }

    public int WorldIndex
    {
        get
        {
            return worldIndex;
        }
    }

    public int LevelIndex
    {
        get
        {
            return levelIndex;
        }
    }

    public string CurrentLevelFileName
    {
        get
        {
            if (Instance.IsEditorVersion())
                return ItemsInfo.Instance.levelFileNameFromLEvelEditor;
            // World 0, level 14 switches to the first boss level's file once HelpHero exceeds 100;
            // CurrentLevel does not make this switch.
            if (worldIndex == 0 && levelIndex == 14 && Informations.Instance.HelpHero > 100)
                return worlds[0].bossLevels[0].levelFileName;


            return Instance.worlds[worldIndex].levels[levelIndex].levelFileName;
        }
    }

    public LevelInfo CurrentLevel
    {
        get
        {
            return Instance.IsEditorVersion() ? levelEditorLevel : worlds[worldIndex].levels[levelIndex];
        }
    }

    public WorldLevels CurrentWorld
    {
        get
        {
            return worlds[worldIndex];
        }
    }

    void Start()
    {
        // loadingRequested is static, so a later GameController instance skips the whole loading
        // sequence.
        if (loadingRequested)
            return;
        tt.text = string.Empty;
        langText.text = SytaVel.Localization.Instance.CurrentStringTable.languagePostfix;
        loadingRequested = true;

        Debug.Log("Game Started");
        // Caps the frame rate at 60.
        Application.targetFrameRate = 60;

        SettingsImporter.Instance.ImportShieldSettings(ShieldFileLoaded);
        SettingsImporter.Instance.ImportHeroesSetting(HeroesFileLoaded);
        SettingsImporter.Instance.ImportGunsSetting(GunsFileLoaded);
        SettingsImporter.Instance.ImportEnemiesSetting(EnemiesFileLoaded);
        SettingsImporter.Instance.ImportHorseSettings(HorseFileLoaded);

        if (IsEditorVersion())
            SettingsImporter.Instance.ImportLevelEditorFiles(EditorFileLoaded);


        // Finds the level tied to the Indians intro video, which the Indians level checks use.
        for (int i = 0; i < SceneManager.Instance.videos.Length; i++)
        {
            if (SceneManager.Instance.videos[i].video == Videos.IndiansIntro)
            {
                IndiansLevelIndex = SceneManager.Instance.videos[i].levelIndex;
                break;
            }
        }
    }

    public void _MaterialLoaded()
    {
        Loading++;
    }

    public void ShieldFileLoaded()
    {
        Loading++;
    }

    public void EditorFileLoaded()
    {
        Loading++;
    }

    public void HeroesFileLoaded()
    {
        Loading++;
    }
    public void GunsFileLoaded()
    {
        Loading++;
    }
    public void EnemiesFileLoaded()
    {
        Loading++;
    }
    public void HorseFileLoaded()
    {
        Loading++;
    }

    public void Log(string message)
    {
        // Appends to the debug text with a "-" separator; Start clears it first.
        tt.text += message + "-";
    }

    public void SetWorldIndex(int wldIndex)
    {
        worldIndex = wldIndex;
    }

    public void SetLevelIndex(int lvlIndex)
    {
        levelIndex = lvlIndex;
    }

    public void ToggleLang()
    {
        // Switches between "en" and "fa"; any other current language also switches to "en".
        if (SytaVel.Localization.Instance.CurrentStringTable.languagePostfix == "en")
            SytaVel.Localization.ChangeLanguage("fa");
        else
            SytaVel.Localization.ChangeLanguage("en");

        langText.text = SytaVel.Localization.Instance.CurrentStringTable.languagePostfix;
    }


    public enum MenuMusicState
    {
        None,
        FadeToPlay,
        Playing,
        FadeToStop
    }

    MenuMusicState musicState;
    float musicTime;
    float musicFadeDuration;

    void Update()
    {
        if (musicState == MenuMusicState.FadeToPlay)
        {
            // If the music stopped during a fade-in, the fade starts again from silence.
            if (!menuMusic.isPlaying)
            {
                menuMusic.volume = 0;
                musicTime = 0;
            }
            musicTime += Time.deltaTime;
            // With a 2 second fade, after 0.5 seconds t is 0.25, and the volume is 0.25.
            float t = musicTime / musicFadeDuration;
            if (t >= 1)
            {
                musicState = MenuMusicState.Playing;
                menuMusic.volume = 1;
            }
            else
                menuMusic.volume = t;

        }
        else if (musicState == MenuMusicState.FadeToStop)
        {
            musicTime += Time.deltaTime;
            float t = musicTime / musicFadeDuration;
            if (t >= 1)
            {
                musicState = MenuMusicState.None;
                menuMusic.volume = 0;
                menuMusic.Stop();
            }
            else
                menuMusic.volume = 1 - t;
        }
    }

    public void PlayBackSound()
    {
        // Both UI sounds share one AudioSource, so a new click or back sound cuts off the previous
        // one.
        generalPlayer.clip = backSound;
        generalPlayer.Play();
    }

    public void PlayClickSound()
    {
        generalPlayer.clip = clickSound;
        generalPlayer.Play();
    }

    public void WorldFinished(int worldIndex)
    {
        // The parameter hides the worldIndex field, so this stores the argument and leaves the
        // current world unchanged.
        Informations.Instance.LastWorldFinished = worldIndex;
    }

    private static bool loadingRequested = false;


    #region gloabelDlg
    public delegate void generalDelegate();
    #endregion
}
