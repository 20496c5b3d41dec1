/*
 * Scene-wide UI hub reached through the static Instance, which is set in Awake and cleared in
 * OnDestroy. It keeps per-hero sign arrays indexed by GetHeroIndex, and it routes hero taps, enemy
 * taps and item drags into selection signs and hero actions. In Start it subscribes to the pause,
 * offers and coin menus and to TouchAgent. The coin window freezes time and restores the earlier
 * time scale on close, while each path that leaves the level resets the time scale to 1. Update
 * advances the rotation angle shared by every SelectionSign.
 */
using UnityEngine;
using SytaVel;
using Strings = SytaVel.Strings;

public class UIManager : MonoBehaviour
{
    private static UIManager _instance;

    public static UIManager Instance { get { return _instance; } }

    public TouchAgent touchAgent;
    public Transform cameraTransform;
    public CameraInfo cameraInfo;
    public ColorButton pauseButton;
    public ProtectionBubble[] protectionBubbles;
    public GunJamSign[] gunjamSigns;
    public Vector3[] gunJamSignOffsets;
    public HealthNeedSign[] healthNeedSigns;
    public Vector3[] healthNeedSignOffsets;
    public SelectionSign[] selectionSigns;
    public Vector3[] selectionSignOffsets;
    public ReloadingSign[] reloadingSigns;
    public Transform[] testPoints;
    public AlarmSign alarm;
    public Renderer backMenuBlackScreen;
    public PauseMenu pauseMenu;
    public OffersMenu offersMenu;
    public BuyCoinsMenu buyCoinsMenu;
    public BloodyScreen bloodyScreen;
    public DraggingOnHeroItem[] draggableItems;
    public TextMesh[] levelEditTexts;
    public ScoreTablet scoreTablet;
    public AnchorManager anchorManager;
    public HealingEffect healingEffect;
    public Transform coinsPlace;
    public InGameCoinWindow inGameCoinWindow;
    public Color turboSelectionColor;
    public Color healthSelectionColor;

    /// <summary>
    /// Saved by ShowBuyCoinsWindow and written back when the coin window closes.
    /// </summary>
    private float timeScaleBeforeCoins;
    private bool heroesLoaded;
    /// <summary>
    /// -1 means nothing is being dragged, 0 the turbo item and 1 the health box; set by the
    /// item-touched handlers and reset to -1 when the finger lifts.
    /// </summary>
    private int draggingItemIndex;
    private float heroesLevelAverage;

    #region Unity Methods
    void Awake()
    {
        // Instance is null until this runs and again after OnDestroy, so other objects can only
        // reach this manager in between.
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }
    // Use this for initialization
    void Start()
    {
        touchAgent.OnTouchEvent += new TouchAgent.HandleTouchEvent(touchAgent_OnTouchEvent);

        //data
        draggingItemIndex = -1;
        // Element 0 is treated as the turbo item and element 1 as the health box;
        // DragDroppedOnHero and DragEnteredIntoHero read the same two slots.
        draggableItems[0].OnDraggableItemTouched += new Timer.timerDelegate(turboSlots_Touched);
        draggableItems[1].OnDraggableItemTouched += new Timer.timerDelegate(healthBox_Touched);
        pauseMenu.OnMenuDone += new PauseMenu.menuDone(pauseMenu_OnMenuDone);
        offersMenu.OnClose += new InGameMenuBase.MenuClosed(offersMenu_OnClose);
        offersMenu.OnFeatureStateChanced += new OffersMenu.featurePurchased(offersMenu_OnFeatureStateChanced);

        levelEditTexts[0].text = string.Empty;
        levelEditTexts[1].text = string.Empty;

        //hide coins window
        inGameCoinWindow.Deactivate();
        inGameCoinWindow.OnClose += new InGameMenuBase.MenuClosed(inGameCoinWindow_OnClose);
    }

    void inGameCoinWindow_OnClose(InGameMenuBase menu)
    {
        //Time.timeScale should have been set to 0 when coin window was opened.
        //now we are getting back to the game, hence restoring the previous timeScale
        Time.timeScale = timeScaleBeforeCoins;
    }

    /// <summary>
    /// The current scale is saved before freezing, so closing the window brings back, for example,
    /// a 0.5 slow motion rather than forcing 1.
    /// </summary>
    public void ShowBuyCoinsWindow()
    {
        timeScaleBeforeCoins = Time.timeScale;
        Time.timeScale = 0;
        inGameCoinWindow.Activate();
    }

    public void ShowHealingEffect(Hero hero)
    {
        healingEffect.Activate(hero);
    }

    void offersMenu_OnFeatureStateChanced(GameplayExtraFeatures feature, bool purchased)
    {
        // Feature values not listed here fall through the switch and are ignored.
        switch (feature)
        {
            case GameplayExtraFeatures.CoinMagnet:
                Cart.Instance.HasMagnet(purchased);
                break;
            case GameplayExtraFeatures.ExtraProtection:
                HeroController.Instance.SetAllHeroesHealth(purchased ? 1.3f : 1f);
                break;
            case GameplayExtraFeatures.ExtraPower:
                HeroController.Instance.SetAllHeroesPower(purchased ? 1.2f : 1f);
                break;
        }
    }

    void offersMenu_OnClose(InGameMenuBase menu)
    {
        GameplayController.Instance.OffersMenuDone();
    }

    public float HeroesLevelAverage { get { return heroesLevelAverage; } }

    /// <summary>
    /// Called by Game Controller when all heroes and enemies are loaded to the game
    /// </summary>
    /// <param name="heroesLevelAverage"></param>
    public void HeroesLoaded(float heroesLevelAverage)
    {
        this.heroesLevelAverage = heroesLevelAverage;
        heroesLoaded = true;
        HUD.Instance.SetCoverSettings();
    }

    /// <summary>
    /// Text is written only while debugTexts is on; otherwise the labels stay empty, as cleared in
    /// Start.
    /// </summary>
    public void Message(string line1, string line2)
    {
        if (GameplayController.Instance.debugTexts)
        {
            levelEditTexts[0].text = line1;
            levelEditTexts[1].text = line2;
        }
    }
    #endregion

    #region Slots Turbo, health box

    void turboSlots_Touched()
    {
        draggingItemIndex = 0;
    }

    void healthBox_Touched()
    {
        draggingItemIndex = 1;
        HeroController.Instance.DisplayHealthOfHeros();
    }

    public void BloodyScreen()
    {
        bloodyScreen.Activate(HUD.Instance.InCover);
    }

    #endregion

    #region UI Elements
    /// <summary>
    /// Moves are forwarded to the dragged item in camera space. A release drops the item and resets
    /// the index, so later touches are ignored until another item is touched.
    /// </summary>
    void touchAgent_OnTouchEvent(ref TouchAgent.FingerTracker f, TouchAgent.TouchEvent e)
    {
        //is received when a hero has been dragged
        if (draggingItemIndex != -1)
        {
            if (e == TouchAgent.TouchEvent.Moved)
            {
                draggableItems[draggingItemIndex].DraggedTo(f.CamSpacePos);
            }
            if (e == TouchAgent.TouchEvent.Detouched)
            {
                draggableItems[draggingItemIndex].DragDropped();
                draggingItemIndex = -1;
            }
        }
    }

    public void OffersMenu()
    {
        offersMenu.Activate();
    }

    /// <summary>
    /// Resume hides the menu, resumes play and unlocks the coins board. Next does nothing. Restart,
    /// Menu and Store each ask for confirmation, disable the pause buttons while the question is
    /// open and re-enable them on the negative answer.
    /// </summary>
    void pauseMenu_OnMenuDone(MenuAction action)
    {
        switch (action)
        {
            case MenuAction.Resume:
                pauseMenu.Deactivate();
                GameplayController.Instance.Resume();
                CoinsBoard.Instance.LockTouch = false;
                break;
            case MenuAction.Next:
                break;
            case MenuAction.Restart:
                Common.Instance.messageBox.Ask(Localization.GetText(Strings.AreYouSureYouWantToQuitTheLevel), new GameController.generalDelegate(_RestartLevel), new GameController.generalDelegate(pauseMenu.EnableButtons));
                pauseMenu.DisableButtons();
                break;
            case MenuAction.Menu:
                Common.Instance.messageBox.Ask(Localization.GetText(Strings.AreYouSureYouWantToQuitTheLevel), new GameController.generalDelegate(_GoToMenu), new GameController.generalDelegate(pauseMenu.EnableButtons));
                pauseMenu.DisableButtons();
                break;
            case MenuAction.Store:
                Common.Instance.messageBox.Ask(Localization.GetText(Strings.AreYouSureYouWantToQuitTheLevel), new GameController.generalDelegate(_GoToStore), new GameController.generalDelegate(pauseMenu.EnableButtons));
                pauseMenu.DisableButtons();
                break;
        }
    }

    /// <summary>
    /// Each leave-the-level path unlocks the coins board, resumes play and sets the time scale to 1
    /// before the scene change, because Unity keeps Time.timeScale across scene loads.
    /// </summary>
    void _RestartLevel()
    {
        CoinsBoard.Instance.LockTouch = false;
        GameplayController.Instance.Resume();
        Time.timeScale = 1;
        SceneManager.Instance.RestartLevel();
    }

    void _GoToMenu()
    {
        CoinsBoard.Instance.LockTouch = false;
        GameplayController.Instance.Resume();
        Time.timeScale = 1;
        SceneManager.Instance.LoadScene(SceneType.LevelsMap);
    }

    void _GoToStore()
    {
        CoinsBoard.Instance.LockTouch = false;
        GameplayController.Instance.Resume();
        Time.timeScale = 1;
        SceneManager.Instance.LoadStore();
    }

    public void GameOver()
    {
        scoreTablet.Activate();
    }

    public void ActivateGunJamSign(Hero hero)
    {
        gunjamSigns[GetHeroIndex(hero)].Activate(hero);
    }

    public void DeactivateGunJamSign(Hero hero)
    {
        gunjamSigns[GetHeroIndex(hero)].Deactivate();
    }

    public void ActivateReloadingSign(Hero hero)
    {
        reloadingSigns[GetHeroIndex(hero)].Activate(hero);
    }

    public void DeactivateReloadingSign(Hero hero)
    {
        reloadingSigns[GetHeroIndex(hero)].Deactivate();
    }

    public void ActivateHealthNeedSign(Hero hero)
    {
        healthNeedSigns[GetHeroIndex(hero)].Activate(hero);
    }

    public void DeactivateHealthNeedSign(Hero hero)
    {
        healthNeedSigns[GetHeroIndex(hero)].Deactivate();
    }

    /// <summary>
    /// Only state 1 counts as selected; once the second half is active (state 2), the hero reads as
    /// unselected.
    /// </summary>
    public bool IsHeroSelected(Hero hero)
    {
        int heroIndex = GetHeroIndex(hero);
        return selectionSigns[heroIndex].State == 1;
    }

    /// <summary>
    /// toggles the selection sign of the tapped hero
    /// </summary>
    public bool Herotapped(Hero hero)
    {
        GameplayController.Instance.CurrentGameplay.HeroSelected(hero);
        int heroIndex = GetHeroIndex(hero);

        // Gameplay is notified first. A hero that is unselected, or in state 2, gets a fresh sign
        // in state 1; a hero in state 1 has its sign hidden.
        if (!IsHeroSelected(hero))
        {
            selectionSigns[heroIndex].Activate(hero);
            return true;
        }
        else
        {
            selectionSigns[heroIndex].Deactivate();
            return true;
        }
    }

    public static int GetHeroIndex(Hero hero)
    {
        // heroName values above 4 share slot 4, so heroName 6 maps to index 4; every per-hero
        // array therefore needs at least five elements.
        int heroIndex = (int)hero.heroName;
        if (heroIndex > 4)
        {
            heroIndex = 4;
        }
        return heroIndex;
    }

    public void DeactivateSelectionSign(Hero hero)
    {
        selectionSigns[GetHeroIndex(hero)].Deactivate();
    }

    public void EnemyTouched(Enemy enemy)
    {
        bool putCircle = true;
        // Every active sign receives the enemy as its second half and its hero locks onto it;
        // putCircle is true only for the first active sign found.
        for (int i = 0; i < selectionSigns.Length; i++)
        {
            if (selectionSigns[i].IsActive)
            {
                selectionSigns[i].ActivateSecondHalf(enemy, putCircle);
                HeroController.Instance.hero[(int)selectionSigns[i].Hero.heroName].LockOnEnemy(enemy);
                putCircle = false;
            }
        }
        GameplayController.Instance.CurrentGameplay.EnemySelected(enemy);
    }

    public void EnemyForwardTouched(EnemyForward enemyForward)
    {
        Debug.Log("enemy forward touched");
    }

    public AttackSign ActivateAttackSign(Enemy enemy, float scale)
    {
        // The pool can return null when no sign is free; the caller then receives null.
        var attackSign = AttackSignPool.Instance.GetFreeAttackSign();
        if (attackSign != null)
        {
            attackSign.Activate(enemy, scale);
        }
        return attackSign;
    }

    public void DragDroppedOnHero(Hero hero)
    {
        // All selections are cleared before the dropped item is applied.
        DeselectEveryOne();
        if (draggableItems[0].Dragging)
        {
            // The turbo slot is asked for an item last, so one is only requested when the hero is
            // not already on turbo, injured or gun-jammed.
            if (!hero.IsCurrentlyOnTurbo && !hero.IsInjured && !hero.IsGunJammed && HUD.Instance.turboSlot.RequestForItem())
            {
                hero.Turbo();
            }
        }
        else if (draggableItems[1].Dragging)
        {
            if (hero.healthBar.Value == 1) //don't waste health if hero's health is full
            {
                hero.healthBar.ShowHealthBar();
            }
            else if (HealthPackage.Instance.HealthRequest(hero))
            {
                hero.SetFullHealth();
            }
        }
    }

    public void DeselectEveryOne()
    {
        for (int i = 0; i < selectionSigns.Length; i++)
        {
            selectionSigns[i].Deactivate();
        }
    }

    public void DragEnteredIntoHero(Hero hero)
    {
        // The tint shows which item is being dragged; if neither is dragging, nothing changes.
        if (draggableItems[0].Dragging)
        {
            selectionSigns[GetHeroIndex(hero)].Activate(hero, turboSelectionColor);
        }
        else if (draggableItems[1].Dragging)
        {
            selectionSigns[GetHeroIndex(hero)].Activate(hero, healthSelectionColor);
        }
    }

    public void DragExitedFromHero(Hero hero)
    {
        selectionSigns[GetHeroIndex(hero)].Deactivate();
    }

    /// <summary>
    /// converts a position in gameplay camera space to a position in the UI camera space
    /// </summary>
    public Vector3 GetPositionInUICamera(Vector3 posInGameplayCamera)
    {
        // Same conversion that SelectionSign uses: with a UI orthographic size of 5 and a gameplay
        // size of 10, a local position of (4, 2) becomes (2, 1).
        Vector3 localPos = CameraMover.Instance.GetThisPositionLocal(posInGameplayCamera);
        float ratio = touchAgent.TouchingCamera.orthographicSize / CameraMover.Instance.cam.orthographicSize;
        return localPos * ratio;
    }

    public void SetUILockInput(bool locked)
    {
        // Input is locked by disabling the TouchAgent component itself.
        touchAgent.enabled = !locked;
    }
    #endregion

    void Update()
    {
        // 100 degrees per second, so one full turn of every selection sign takes 3.6 seconds.
        SelectionSign.deg += Time.deltaTime * 100;
    }
}
