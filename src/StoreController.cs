/*
 * Runs the store screen, where each tab loads its own scene additively, which must then be handed
 * to InnerSceneLoaded. That method records it as the current inner scene, moves its content into
 * the shared scroll area and hides the loading indicator. Start fits the cameras to the screen,
 * wires the tab, close, character and coin-board events, then opens the tab named by
 * SceneManager.StoreSection. HasCoins charges positive prices from the coin board, sends negative
 * prices to in-app purchase under a remembered tag, and lets zero prices through. The static
 * instance is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using SytaVel;

public class StoreController : Scene
{
    private static StoreController _instance;

    public CharacterSelection characterSelection;
    public ColorButton closeButton;
    public ColorButton[] tabsButtons;
    public string[] sceneNames;
    public GameObject charactersButtons;
    public GameObject loadingGameObject;
    public Scrollable scrollableArea;
    public Transform myTransform;
    public Transform bottomLeft;
    public Transform topRight;
    public Camera secondCamera;

    /// <summary>
    /// You can find StoreController Instance by using this variable.
    /// </summary>
    public static StoreController Instance
    {
        get { return _instance; }
    }
    void Awake()
    {
        _instance = this;
    }
    void OnDestroy()
    {
        _instance = null;
        // The coins board outlives the store, so a closed store stops answering its plus button.
        if (CoinsBoard.Instance != null)
            CoinsBoard.Instance.OnCoinRequest -= Instance_OnCoinRequest;
    }

    private StoreInnerScene currentInnerScene;
    public StoreInnerScene CurrentInnerScene
    {
        get { return currentInnerScene; }
    }
    public int CurrentCharacterIndex
    {
        get { return characterSelection.CurrentCharacterIndex; }
    }

    private int tabIndex = -1;
    protected new void Start()
    {
        base.Start();
        CoinsBoard.Instance.State = CoinsBoardState.All;
        CoinsBoard.Instance.Reset();

        // Maps aspect 1.33..1.77 onto 0..1, so size runs from 120 down to 110: aspect 1.55 gives
        // 0.5 and size 115, and aspect 1.0 clamps to 1.33 and gives 120.
        float processRatio = (Mathf.Clamp(cam.aspect, 1.33f, 1.77f) - 1.33f) / 0.44f;
        cam.orthographicSize = Mathf.Lerp(120f, 110f, processRatio);

        // Fits the second camera's viewport to the region between the two corner markers: a width
        // of 200 on a 400-unit-wide screen gives ratio 0.5 and border 0.25, shifted by
        // myTransform's x as a fraction of the screen width.
        float width = topRight.position.x - bottomLeft.position.x;
        float screenWidth = cam.aspect * cam.orthographicSize * 2f;
        float ratio = width / screenWidth;
        float border = (1f - ratio) / 2f;

        float offset = myTransform.position.x / screenWidth;
        secondCamera.rect = new Rect(border + offset, 0f, ratio, 1f);

        for (int i = 0; i < tabsButtons.Length; i++) {
            // The tag is the index that TabSelected passes to ShowTab, so tabsButtons, sceneNames
            // and StoreSections must share the same order.
            tabsButtons[i].tag = i;
            tabsButtons[i].OnPressed += TabSelected;
        }
        if (!GameController.Instance.IsPassedFromIndiansLevel()) {
            // The Indians tab stays disabled until the indians level is passed, so at least six tab
            // buttons are required.
            tabsButtons[(int)StoreSections.Indians].Deactivate();
        }

        characterSelection.OnCharacterSwitched += characterSelection_OnCharacterSwitched;
        characterSelection.ShowCharacter(0);

        // tabIndex starts at -1, so this first call always loads a tab.
        ShowTab((int)SceneManager.Instance.StoreSection);

        loadingGameObject.SetActive(false);

        closeButton.OnPressed += closeButton_OnPressed;
        CoinsBoard.Instance.OnCoinRequest += Instance_OnCoinRequest;
    }

    void Instance_OnCoinRequest()
    {
        ShowTab((int)StoreSections.Coins);
    }

    /// <summary>
    /// True means the item can be granted now; false means the purchase is still pending, either
    /// waiting on the message box or on the in-app purchase callback.
    /// </summary>
    public bool HasCoins(int coinsCount, string tag = "")
    {
        if (coinsCount > 0) {
            if (CoinsBoard.Instance.Coins >= coinsCount) {
                CoinsBoard.Instance.RemoveCoins(coinsCount, true);
                return true;
            }

            // The inner scene stays hidden while the question is open, and both answer handlers
            // show it again.
            this.currentInnerScene.gameObject.SetActive(false);
            Common.Instance.messageBox.Ask(Localization.GetText(Strings.You_dont_have_enought_coins_do_you_want_to_buy_some_coins),
                                           BuyCoins,
                                           DontWannaBuyCoins);
            return false;

        } else if (coinsCount < 0) {
            // Only the most recent tag is kept, and _ItemBought reads it to decide what to unlock.
            buyingItemTag = tag;
            int tagIndex = InAppPurchases.Instance.GetCorrespondingItemIndex(tag);
            InAppPurchases.Instance.Buy(tagIndex, _ItemBought);
            return false;
        } else {
            Debug.Log("trying to buy an item with 0 price");
            return true;
        }
    }

    private string buyingItemTag;
    void _ItemBought(int index, bool successful, string desc)
    {
        // Failed purchases are ignored; the Indian cases cast the current inner scene, so they
        // expect the Indians tab to still be open when the callback arrives.
        if (successful) {
            switch (buyingItemTag) {
                case "ride4":
                    RidesSection.Instance.SelectRide(4);
                    break;
                case "indian0":
                    ((IndiansSection)currentInnerScene).UnlockIndian(0);
                    break;
                case "indian1":
                    ((IndiansSection)currentInnerScene).UnlockIndian(1);
                    break;
                case "indian2":
                    ((IndiansSection)currentInnerScene).UnlockIndian(2);
                    break;
                default:
                    Debug.Log("Item " + index + " has successfully bought, but not used anywhere [buying item tag=" + buyingItemTag + "]");
                    break;
            }
        }
    }

    public void BuyCoins()
    {
        this.currentInnerScene.gameObject.SetActive(true);
        ShowTab((int)StoreSections.Coins);
    }
    public void DontWannaBuyCoins()
    {
        this.currentInnerScene.gameObject.SetActive(true);
    }

    void closeButton_OnPressed(ColorButton button)
    {
        SceneManager.Instance.GoToPreviousScene();
    }

    void characterSelection_OnCharacterSwitched(int currentCharacterIndex)
    {
        if (currentInnerScene != null) {
            currentInnerScene.SwitchCharacter(currentCharacterIndex);
        }
    }

    void TabSelected(ColorButton button)
    {
        ShowTab(button.tag);
    }

    public void ShowTab(int selectedTabIndex)
    {
        // Pressing the active tab again does nothing rather than reloading its scene.
        if (selectedTabIndex == tabIndex) {
            return;
        }

        // Hide the other scene
        if (currentInnerScene != null) {
            // The old inner scene is destroyed right away; until the new one reports in,
            // currentInnerScene compares equal to null under Unity's rules, so character switches
            // skip it.
            DestroyImmediate(currentInnerScene.gameObject);
        }

        // Make current tab button unselected
        if (tabIndex != -1) {
            // Unselected tab buttons sit at z 3 and the selected one at z -4.
            tabsButtons[tabIndex].transform.localPosition
                = new Vector3(tabsButtons[tabIndex].transform.localPosition.x,
                              tabsButtons[tabIndex].transform.localPosition.y, 3f);
        }

        tabIndex = selectedTabIndex;
        // The loading indicator stays visible until InnerSceneLoaded runs for the newly loaded
        // scene.
        loadingGameObject.SetActive(true);
        Application.LoadLevelAdditive(sceneNames[tabIndex]);

        // Make current tab button selected
        tabsButtons[tabIndex].transform.localPosition
            = new Vector3(tabsButtons[tabIndex].transform.localPosition.x,
                          tabsButtons[tabIndex].transform.localPosition.y, -4f);
    }

    public void InnerSceneLoaded(StoreInnerScene storeInnerScene)
    {
        currentInnerScene = storeInnerScene;
        loadingGameObject.SetActive(false);
        storeInnerScene.contentTransform.parent = scrollableArea.contentTransform;
        storeInnerScene.contentTransform.localPosition = Vector3.zero;

        Rect moveArea = storeInnerScene.scrollArea;
        // Shifts both edges 100 units left, so an area spanning 0 to 500 becomes -100 to 400.
        moveArea.xMin -= 100f;
        moveArea.xMax -= 100f;

        scrollableArea.SetMoveArea(moveArea);

        // The inner scene is brought to the currently selected character only when it uses the
        // character buttons.
        if (storeInnerScene.needsCharacters) {
            charactersButtons.SetActive(true);
            storeInnerScene.SwitchCharacter(characterSelection.CurrentCharacterIndex);
        } else {
            charactersButtons.SetActive(false);
        }
    }
}
