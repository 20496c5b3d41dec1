using System.IO;
using UnityEngine;

/// <summary>
/// Runs one level: picks the gameplay of the level's type, loads the level file, sets the heroes up
/// from the player's progress, pays the bubbles dropped by enemies, pauses, and ends the level with
/// the score tablet, saving stars and time on a win.
/// </summary>
public class GameplayController : MonoBehaviour
{
    private static GameplayController _instance;
    public static GameplayController Instance { get { return _instance; } }

    public static bool isGodMode;
    public bool debugTexts;
    public TouchAgent touchAgent;
    public TurboEffect turboEffect;
    /// <summary>
    /// Every gameplay of the scene; the one whose type is the level's type runs it.
    /// </summary>
    public GameplayBase[] gameplays;
    /// <summary>
    /// The heroes who join the cart from the level their intro leads to.
    /// </summary>
    public UnlockHeroesLevel[] unlockHeroes;
    public LevelGameplay levelGameplay;
    public RandomGameplay randomGameplay;

    [Header("Bubbles")]
    public GameObject bubblePrefab;
    public Transform bubblesTransform;
    public int bubblesCount;
    public float bubbleLifetime;
    public Sprite[] itemSprites;

    private GameplayBase currentGameplay;
    private bool shootAutomatically;
    private bool gameOver;
    private bool won;
    private bool paused;
    private bool touchLocked;
    private float timeScaleBeforePause;
    private int stars;
    private int levelTime;
    private int collectedCoins;

    private GameObject[] bubbles;
    private MoveTo[] bubbleMovers;
    private CarriyingItem[] bubbleItems;
    private int[] bubbleCounts;
    private float[] bubbleTimes;

    public GameplayBase CurrentGameplay { get { return currentGameplay; } }
    public bool DoesHeroShootAutomatically { get { return shootAutomatically; } }
    public bool Won { get { return won; } }
    public int Stars { get { return stars; } }
    public int LevelTime { get { return levelTime; } }
    public int CollectedCoins { get { return collectedCoins; } }

    void Awake()
    {
        _instance = this;
        GameplayType type = GameController.Instance.CurrentLevel.type;
        // A tutorial already done is not taught again; its level plays as designed.
        if (type == GameplayType.TNTTurotial && Informations.Instance.TNTTutorialDone
            || type == GameplayType.TurboTutorial && Informations.Instance.TurboTutorialDone)
            type = GameplayType.Designed;
        for (int i = 0; i < gameplays.Length; i++)
        {
            gameplays[i].enabled = gameplays[i].type == type;
            if (gameplays[i].enabled)
                currentGameplay = gameplays[i];
        }
        // A tutorial that hands over to the level needs the level's own gameplay loaded under it.
        TutorialBase tutorial = currentGameplay as TutorialBase;
        if (tutorial != null && tutorial.resumeGameplayAfterTutorial)
            levelGameplay.enabled = true;

        // The line after the level file's header says whether heroes pick their targets alone.
        TextReader header = SettingsImporter.Instance.GetFileContentAsReader(@"Levels\" + GameController.Instance.CurrentLevelFileName);
        if (header != null)
        {
            header.ReadLine();
            shootAutomatically = header.ReadLine() == "AutoShoot";
        }
        SceneManager.Instance.LoadAdditive(SceneType.World);
    }

    void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
        UIManager.Instance.pauseButton.OnPressed += pauseButton_OnPressed;
        CoinsBoard.Instance.State = CoinsBoardState.JustCoins;
        SetUpHeroes();
        CreateBubbles();
        SettingsImporter.Instance.ImportLevel(GameController.Instance.CurrentLevelFileName, LevelFileLoaded);
    }

    /// <summary>
    /// Heroes the player has not unlocked leave the cart; the others take the stats of their level
    /// and of their selected gun, or of the levels the level editor's file gives them.
    /// </summary>
    void SetUpHeroes()
    {
        bool editor = GameController.Instance.IsEditorVersion();
        LevelInfo current = GameController.Instance.CurrentLevel;
        for (int i = 0; i < unlockHeroes.Length && !editor; i++)
        {
            if (unlockHeroes[i].worldIndex == current.worldIndex && unlockHeroes[i].levelIndex == current.levelIndex)
                Informations.Instance.UnlockHero(unlockHeroes[i].hero);
        }
        Hero[] heroes = HeroController.Instance.hero;
        for (int i = 0; i < heroes.Length; i++)
        {
            Hero hero = heroes[i];
            int index = (int)hero.heroName;
            if (!Informations.Instance.IsHeroUnlocked(index))
            {
                hero.Deactivate();
                continue;
            }
            hero.Activate();
            hero.level = editor ? ItemsInfo.Instance.heroesLevelfromEditor[index] : Informations.Instance.GetHeroLevel(index);
            HeroInfo info = ItemsInfo.Instance.heroesInfo[index][hero.level];
            hero.AimDuration = info.aimDuration;
            hero.health = info.health;
            hero.reloadSpeed = info.reloadSpeed;
            hero.shootingSpeed = info.shootingSpeed;
            hero.TurboPower = info.turboPower;

            hero.gun.level = editor ? ItemsInfo.Instance.gunsLevelfromEditor[index] : Informations.Instance.GetSelectedGunLevel(index);
            GunInfo gunInfo = ItemsInfo.Instance.gunsInfo[index][hero.gun.level];
            hero.gun.firePower = gunInfo.FirePower;
            // Ranges are kept in percent of the enemies' area.
            hero.gun.fireRange = gunInfo.FireRange / 100f;
            hero.gun.turboPower = gunInfo.TurboPower;
            hero.gun.turboRange = gunInfo.TurboRange / 100f;
            hero.gun.magazineCapacity = gunInfo.MagazineCapacity;
            hero.Initialize();
        }
    }

    void LevelFileLoaded()
    {
        if (levelGameplay.enabled)
            levelGameplay.LevelFileLoaded(SettingsImporter.Instance.LevelImported);
        else if (randomGameplay.enabled)
            randomGameplay.LevelFileLoaded(SettingsImporter.Instance.LevelImported);
    }

    /// <summary>
    /// Called once the gameplay has read what it needs: the controllers are set up, and a level
    /// that is no tutorial starts at once.
    /// </summary>
    public void LevelLoaded()
    {
        HeroController.Instance.Initialize();
        HeroController.Instance.SetHeroesSettings();
        EnemyController.Instance.Initialize();
        EnemyForwardController.Instance.Initialize();
        if (!LevelInfo.IsTutorial(currentGameplay.type))
            StartLevelGameplay();
    }

    /// <summary>
    /// Starts the level's enemies; after a tutorial that hands over, the level's gameplay takes over.
    /// </summary>
    public void StartLevelGameplay()
    {
        if (LevelInfo.IsTutorial(currentGameplay.type))
            currentGameplay = levelGameplay;
        currentGameplay.StartLevel();
    }

    /// <summary>
    /// Turns the camera to the front of the cart, in slow motion, or back to the enemies behind.
    /// </summary>
    public void SwitchState()
    {
        if (paused || gameOver)
            return;
        bool goBack = !CameraMover.Instance.CameraIsBack;
        CameraMover.Instance.Move(goBack);
        if (goBack)
        {
            HeroController.Instance.JohnnyLookBack();
            Time.timeScale = 1;
            currentGameplay.CameraGetBack();
        }
        else
        {
            HeroController.Instance.JohnnyLookForward();
            Time.timeScale = TimeManager.Instance.slowmotionScale;
            currentGameplay.CameraGoesForward();
        }
        EnemyController.Instance.CameraMoved(goBack);
        EnemyForwardController.Instance.CameraMoved(goBack);
    }

    public void SetLockTouched(bool locked)
    {
        touchLocked = locked;
        touchAgent.enabled = !touchLocked && !paused;
    }

    /// <summary>
    /// A button took the touch, so the heroes ignore its release.
    /// </summary>
    public void SomethingTouched()
    {
        if (HeroController.Instance != null)
            HeroController.Instance.SomethingGetTouched();
    }

    #region Pause
    void pauseButton_OnPressed(ColorButton button)
    {
        if (gameOver || paused)
            return;
        paused = true;
        timeScaleBeforePause = Time.timeScale;
        Time.timeScale = 0;
        touchAgent.enabled = false;
        UIManager.Instance.pauseButton.Deactivate();
        UIManager.Instance.DeselectEveryOne();
        UIManager.Instance.backMenuBlackScreen.enabled = true;
        UIManager.Instance.pauseMenu.Activate();
        CoinsBoard.Instance.LockTouch = true;
    }

    public void Resume()
    {
        if (!paused)
            return;
        paused = false;
        Time.timeScale = timeScaleBeforePause;
        touchAgent.enabled = !touchLocked;
        UIManager.Instance.backMenuBlackScreen.enabled = false;
        UIManager.Instance.pauseButton.Activate();
    }

    /// <summary>
    /// The offers menu holds the game like the pause menu does.
    /// </summary>
    public void OffersMenuDone()
    {
        Resume();
    }
    #endregion

    #region Bubbles
    void CreateBubbles()
    {
        bubbles = new GameObject[bubblesCount];
        bubbleMovers = new MoveTo[bubblesCount];
        bubbleItems = new CarriyingItem[bubblesCount];
        bubbleCounts = new int[bubblesCount];
        bubbleTimes = new float[bubblesCount];
        for (int i = 0; i < bubblesCount; i++)
        {
            bubbles[i] = Instantiate(bubblePrefab);
            bubbles[i].name = bubblePrefab.name;
            bubbles[i].transform.parent = bubblesTransform;
            bubbleMovers[i] = bubbles[i].GetComponent<MoveTo>();
            bubbleMovers[i].MaxPlayCount = 1;
            bubbleMovers[i].EaseMode = GalvelioEaseMode.CubicInOut;
            bubbleMovers[i].OnActionEvent += bubble_OnActionEvent;
            int index = i;
            touchAgent.RegisterColliderHandler(bubbles[i].GetComponent<BoxCollider2D>(),
                (ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e) => BubbleTouched(index, e));
            bubbles[i].SetActive(false);
        }
    }

    public void SendCoinBubble(Vector3 position, int coins)
    {
        SendBubble(CarriyingItem.Coins, position, coins);
    }

    /// <summary>
    /// The bubble floats up from where the enemy fell; a tap, or the cart's magnet, sends it to the
    /// coins place, and an untouched bubble is lost after bubbleLifetime.
    /// </summary>
    public void SendBubble(CarriyingItem item, Vector3 position, int count)
    {
        for (int i = 0; i < bubbles.Length; i++)
        {
            if (bubbles[i].activeSelf)
                continue;
            bubbleItems[i] = item;
            bubbleCounts[i] = count;
            bubbleTimes[i] = Time.time;
            bubbles[i].GetComponent<SpriteRenderer>().sprite = itemSprites[(int)item];
            bubbles[i].transform.position = new Vector3(position.x, position.y, bubblesTransform.position.z);
            bubbles[i].SetActive(true);
            if (Cart.Instance.IsMagnetOn)
                Collect(i);
            else
                MoveBubble(i, bubbles[i].transform.localPosition + new Vector3(0, 30), bubbleLifetime);
            return;
        }
    }

    void MoveBubble(int index, Vector3 destination, float duration)
    {
        bubbleMovers[index].Duration = duration;
        bubbleMovers[index].Destination = destination;
        bubbleMovers[index].PlayFromBegining();
    }

    void BubbleTouched(int index, TouchAgent.ColliderTouchEvent e)
    {
        if (e != TouchAgent.ColliderTouchEvent.Touched)
            return;
        SomethingTouched();
        Collect(index);
    }

    void Collect(int index)
    {
        // A collected bubble takes no more touches and lasts until it reaches the coins place.
        bubbleTimes[index] = float.MaxValue;
        bubbles[index].GetComponent<BoxCollider2D>().enabled = false;
        MoveBubble(index, bubblesTransform.InverseTransformPoint(UIManager.Instance.coinsPlace.position), 0.5f);
    }

    void bubble_OnActionEvent(GalvelioActionCare act, GalvelioActionEvent e)
    {
        if (e != GalvelioActionEvent.OnEnded)
            return;
        int i = System.Array.IndexOf(bubbleMovers, act);
        if (bubbleTimes[i] != float.MaxValue)
            return;
        switch (bubbleItems[i])
        {
            case CarriyingItem.Coins:
                collectedCoins += bubbleCounts[i];
                CoinsBoard.Instance.AddCoins(bubbleCounts[i]);
                break;
            case CarriyingItem.Turbo:
                HUD.Instance.turboSlot.Set(HUD.Instance.turboSlot.Count + bubbleCounts[i]);
                break;
            case CarriyingItem.Health:
                Informations.Instance.HealthAidBoxes += bubbleCounts[i];
                break;
        }
        bubbles[i].GetComponent<BoxCollider2D>().enabled = true;
        bubbles[i].SetActive(false);
    }

    void Update()
    {
        for (int i = 0; bubbles != null && i < bubbles.Length; i++)
        {
            if (bubbles[i].activeSelf && Time.time - bubbleTimes[i] > bubbleLifetime)
                bubbles[i].SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Ends the level once: the gameplay stops, the heroes hold fire and the score tablet comes up.
    /// A win earns up to 3 stars by how little health the heroes lost, and saves them (never fewer
    /// than before) with the time and the coins taken.
    /// </summary>
    public void GameOver(bool won)
    {
        if (gameOver)
            return;
        gameOver = true;
        this.won = won;
        currentGameplay.enabled = false;
        levelTime = currentGameplay.GetLevelTime();
        HeroController.Instance.StopLookingForEnemies();
        UIManager.Instance.pauseButton.Deactivate();
        UIManager.Instance.backMenuBlackScreen.enabled = true;
        if (won)
        {
            float totalHealth = 0;
            Hero[] heroes = HeroController.Instance.hero;
            for (int i = 0; i < heroes.Length; i++)
            {
                if (heroes[i].IsActive)
                    totalHealth += heroes[i].health;
            }
            float lost = HeroController.Instance.DamageEndured / totalHealth;
            stars = lost < 0.25f ? 3 : (lost < 0.75f ? 2 : 1);
            if (!GameController.Instance.IsEditorVersion())
            {
                LevelInfo level = GameController.Instance.CurrentLevel;
                stars = Mathf.Max(stars, level.Stars);
                // Passing the leading level opens the next one with the levels map's unlock, and
                // the last level of a world the next world with the world map's.
                bool leading = Informations.Instance.IsLeadingLevel;
                MapController.levelAdvance = leading;
                WorldSelectController.Advance = leading && level.levelIndex == GameController.Instance.CurrentWorld.levels.Length - 1;
                Informations.Instance.SetLevelInfo(level.worldIndex, level.levelIndex, stars, levelTime, collectedCoins);
                Informations.Instance.LevelFinishedSuccessfully(level.worldIndex, level.levelIndex);
            }
        }
        UIManager.Instance.GameOver();
    }
}
