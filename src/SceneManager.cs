/*
 * Routes all scene changes through one singleton. LoadScene turns a SceneType into a scene name by
 * indexing sceneNames with the enum value, then optionally fades to black through Common and loads
 * the scene from the fade callback. Before loading, _LoadScene may show a full-screen ad and call
 * itself again once the ad is done. Arriving scenes report back through SceneLoaded, which fades
 * the screen in and starts menu music. Inspector-configured VideoBeforeScene entries let
 * LoadGameplay insert an intro video before gameplay.
 */
using UnityEngine;

[System.Serializable]
public class VideoBeforeScene{
    public int worldIndex;
    public int levelIndex;
    public Videos video;
    public bool ShowJustForFirstTime;
}

[System.Serializable]
public class UnlockHeroesLevel
{
    public int worldIndex;
    public int levelIndex;
    public Heros hero;
}

public class SceneManager : MonoBehaviour {
    /// <summary>
    /// Indexed by (int)video in VideoScene, so the order must follow the Videos enum.
    /// </summary>
    string[] videoScenes = new string[]
    {
        "IntroVideo",
        "WilfordIntro",
        "DorothyIntro",
        "TuccoIntro",
        "IndiansIntro"
    };
    /// <summary>
    /// Indexed by (int)SceneType in LoadScene and searched by name in LoadScene(string), so the
    /// order must follow the SceneType enum.
    /// </summary>
    string[] sceneNames = new string[] { "Loader", "TitleMenu", "Store", "Gameplay", "VideoPlayer", "WorldsMap", "Map", "Menu"};
    string[] worlds = new string[] { "World 1", "World 2", "World 3"};
    #region instance

    public static SceneManager Instance
    {
        get { return _instance; }
    }

    private static SceneManager _instance;

    private void Awake()
    {
        // The most recent Awake wins. OnDestroy clears the reference, so Instance is null between
        // scenes or in test setups.
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    #endregion
    public StoreSections storeDefaultSection;

    Scene currentScene;
    SceneType currentSceneType;
    SceneType lastSceneType;

    public VideoBeforeScene[] videos;

    #region properties
    public Videos Video
    {
        get { return video; }
    }
    public string VideoScene
    {
        get { return videoScenes[(int)video]; }
    }
    public StoreSections StoreSection
    {
        get { return storeSection; }
    }
    public Scene CurrentScene
    {
        get { return currentScene; }
    }
    public SceneType LastSceneType
    {
        get { return lastSceneType; }//Note:not Recommended
    }
    public SceneType CurrentSceneType
    {
        get { return currentSceneType; }//Note:not Recommended
    }
    #endregion

    Videos video;
    StoreSections storeSection;
    string sceneName;
    SceneType loadSceneAfterAd;

    public void SetStoreSection(StoreSections defaultSection)
    {
        storeSection = defaultSection;
    }
    public void LoadStore()
    {
        // The inspector's default section replaces whatever SetStoreSection stored earlier.
        storeSection = storeDefaultSection;
        LoadScene(SceneType.Store);
    }

    public void LoadStore(StoreSections section)
    {
        storeSection = section;
        LoadScene(SceneType.Store);
    }
    public void RestartLevel()
    {
        LoadScene(SceneType.Gameplay);
    }
        
    public void LoadScene(SceneType scene)
    {
        bool fadeToBlack = true;
        LoadScene(scene, fadeToBlack);
    }
    public void LoadAdditive(SceneType sceneType)
    {
        // Loads the world scene on top of the current one, chosen by the current world index.
        Application.LoadLevelAdditive(worlds[GameController.Instance.worldIndex]);
    }
    public void LoadSceneWithAd(SceneType sceneType)
    {
        // The target is kept in a field because the fade callback takes no arguments.
        loadSceneAfterAd = sceneType;
        Common.Instance.FadeToBlack(_LoadSceneWithAd);
    }
    void _LoadSceneWithAd()
    {
        // An ad is allowed only once AdDelay seconds have passed since the last one. lastAdTime
        // starts at 0, so with an AdDelay of 120 the first ad can show after 120 s of play. The
        // video ad is tried first, then the second provider. Every path, including no ad being
        // available, ends by loading the stored scene.
        if (Time.time - lastAdTime >= GeneralSettings.Instance.AdDelay)
        {
            if (TapsellHelper.Instance.IsAdAvailable)
            {
                lastAdTime = Time.time;
                TapsellHelper.Instance.ShowAd(_VideoAdDone);
            }
            else if (SytaVel.SytaVelProduct.IsLoaded)
            {
                Debug.Log("play sytavel ad");
                SytaVel.SytaVelProduct.ShowProduct(_AdDone);
                lastAdTime = Time.time;
            }
            else { Debug.Log("sytavel ad not loaded yet");LoadScene(loadSceneAfterAd); }
        }else LoadScene(loadSceneAfterAd);
    }
    void _VideoAdDone(AdShowResult result)
    {
        // The scene loads whatever the ad result was.
        _AdDone();
    }
    void _AdDone()
    {
        LoadScene(loadSceneAfterAd);
    }
    /// <summary>
    /// Static, so the ad timer keeps counting across scene loads and manager instances.
    /// </summary>
    static float lastAdTime;
    public void LoadScene(SceneType scene,bool fadeToBlack)
    {
        CoinsBoard.Instance.LockTouch = false;
        // Records the scene being left, for GoToPreviousScene.
        lastSceneType = currentSceneType;
        currentSceneType = scene;
       
        if (scene == SceneType.LevelsMap)
        {
            // Level maps are numbered per world: world index 0 appends "1" to the base name.
            sceneName = sceneNames[(int)currentSceneType] + (GameController.Instance.worldIndex + 1).ToString();
        }
        else
            sceneName = sceneNames[(int)currentSceneType];
        if (fadeToBlack)
        {
            // If the screen is already black, loading starts at once; otherwise it starts from the
            // fade's completion callback.
            if (Common.Instance.IsBlack())
            {
                _LoadScene();
            }
            else Common.Instance.FadeToBlack(_LoadScene);
        }
        else
        {
            _LoadScene();
        }
        // Banner ads are switched right away, before the fade and load finish.
        if (scene != SceneType.Gameplay)
        {
            AdadPlugin.Instance.EnableBannerAds();
        }
        else
        {
            AdadPlugin.Instance.DisableBannerAds();
        }
    }
    /// <summary>
    /// Maps a scene name back to its SceneType and loads it without a fade. An unknown name does
    /// nothing.
    /// </summary>
    public void LoadScene(string sceneName)
    {
        for (int i = 0; i < sceneNames.Length; i++)
        {
            if (sceneNames[i].Equals(sceneName))
            {
                LoadScene((SceneType)i, false);
                return;
            }
                
        }
    }
    float lastBannerAdShowTime;
    void _LoadScene()
    {
        // Shows an ad at most once every 180 s, passing _LoadScene as its completion. On that
        // second call the timer was just reset, so loading proceeds. For example, an ad shown at
        // 300 s that ends at 310 s gives 10 < 180.
        if(Time.time-lastBannerAdShowTime>180f && TapsellBannerManager.Instance.IsAdAvailable)
        {
            TapsellBannerManager.Instance.ShowAd(_LoadScene);
            lastBannerAdShowTime = Time.time;
            return;
        }
        // Frees assets nothing references before switching scenes.
        Resources.UnloadUnusedAssets();
        Application.LoadLevel(sceneName);
    }

    SceneType afterVideoScene;
    public void LoadSceneAfterPlayingVideo(SceneType scene,Videos video)
    {
        // The target scene and video are stored so that the video scene can call VideoFinished to
        // continue to that target.
        afterVideoScene = scene;
        this.video = video;
        LoadScene(SceneType.Video);
    }
    public void VideoFinished()
    {
        LoadScene(afterVideoScene);
    }

    public void SceneLoaded(Scene scene)
    {
        currentScene = scene;
        if (scene != null && currentSceneType != SceneType.TitleMenu)//title scene actiates itself a bit late in first load
            Common.Instance.FadeOff(null);
        // Menu music starts for the level map, world map, title and store scenes.
        if (currentSceneType == SceneType.LevelsMap || currentSceneType == SceneType.WorldMap||currentSceneType==SceneType.TitleMenu||currentSceneType==SceneType.Store)
            GameController.Instance.PlayMenuMusic(1);
    }
    public void GoToPreviousScene()
    {
        // Leaving a video or gameplay never returns there; it goes to the level map instead.
        if (lastSceneType == SceneType.Video || lastSceneType == SceneType.Gameplay)
            LoadScene(SceneType.LevelsMap);
        else LoadScene(lastSceneType);
    }
    public static void LoadGame()
    {
        Application.LoadLevel("Loader");
    }
    public static void LoadGame(string testScene)
    {
        // The test level name is stored statically before the loader scene starts.
        GameController.testLevelName = testScene;
        Application.LoadLevel("Loader");
    }
    public void Back()
    {
        // Only the two map scenes move back a step. The title menu only logs, and the other scenes
        // ignore Back.
        switch (currentSceneType)
        {
            case SceneType.Loader:
                break;
            case SceneType.TitleMenu:
                Debug.Log("ask to quit");
                break;
            case SceneType.Store:
                break;
            	
            case SceneType.Gameplay:
                break;
            case SceneType.Video:
                break;
            case SceneType.WorldMap:
                LoadScene(SceneType.TitleMenu);
                break;
            case SceneType.LevelsMap:
                LoadScene(SceneType.WorldMap);
                break;
        }
    }

    public void LoadGameplay()
    {
        
        // The first entry matching the current world and level that qualifies plays its video
        // before gameplay. ShowJustForFirstTime entries qualify only on the leading level. A hero
        // intro is skipped once that hero is unlocked, and the Indians intro is skipped on an
        // Indians level that is not the leading level. A skipped entry lets the search continue
        // with later entries.
        for (int i = 0; i < videos.Length; i++)
        {
            if (videos[i].worldIndex == GameController.Instance.WorldIndex &&
                videos[i].levelIndex == GameController.Instance.LevelIndex)
            {
                if (!videos[i].ShowJustForFirstTime
                    || (videos[i].ShowJustForFirstTime && Informations.Instance.IsLeadingLevel))
                {
                    if (videos[i].video == Videos.WilfordIntro && Informations.Instance.IsHeroUnlocked(Heros.Wilford)
                        || (videos[i].video == Videos.TucoIntro && Informations.Instance.IsHeroUnlocked(Heros.Tucco))
                        || (videos[i].video == Videos.DorothyIntro && Informations.Instance.IsHeroUnlocked(Heros.Dorothy))
                        || (videos[i].video == Videos.IndiansIntro && GameController.Instance.IsThisIndiansLevel()
                        && !Informations.Instance.IsLeadingLevel))
                            continue;
                    Instance.LoadSceneAfterPlayingVideo(SceneType.Gameplay, videos[i].video);
                    return;
                }
                    
            }
        }
        // Reached when no entry qualifies, so gameplay loads directly with a fade.
        LoadScene(SceneType.Gameplay);
    }
}
