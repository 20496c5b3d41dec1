using UnityEngine;
using SytaVel;

/// <summary>
/// Offers one more item of a kind (CoinRequestWindowItem) for coins when its slot is empty or its
/// plus button is tapped. Tapping the window buys it; with too few coins the in-game coin window
/// opens instead. Left alone, it fades away after fadeAwayTime seconds.
/// </summary>
public class CoinRequestWindow : MonoBehaviour
{
    private static CoinRequestWindow _instance;
    public static CoinRequestWindow Instance { get { return _instance; } }

    public GameObject myGameObject;
    public SpriteRenderer itemSprite;
    public BoxCollider2D myCollider;
    public TextMesh priceText;
    /// <summary>
    /// Sprite and price of each CoinRequestWindowItem, by its value.
    /// </summary>
    public Sprite[] itemSprites;
    public int[] prices;
    public float fadeAwayTime = 3;

    private CoinRequestWindowItem item;
    private Timer.timerDelegate bought;
    private int price;
    private bool fadeAway;
    private float activateTime;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
        UIManager.Instance.touchAgent.RegisterColliderHandler(myCollider, Touched);
    }

    /// <summary>
    /// bought is called once the item is paid for, so the requester adds it to its own count.
    /// </summary>
    public void Activate(CoinRequestWindowItem item, Timer.timerDelegate bought)
    {
        this.item = item;
        this.bought = bought;
        price = prices[(int)item];
        priceText.text = GeneralSettings.GetNumberWithCommas(price);
        itemSprite.sprite = itemSprites[(int)item];
        fadeAway = true;
        activateTime = Time.time;
        myGameObject.SetActive(true);
    }

    public void DontAutomaticallyFadeAway()
    {
        fadeAway = false;
    }

    public void ThisOneIsFree()
    {
        price = 0;
        priceText.text = Localization.GetText(Strings.FREE);
    }

    void Update()
    {
        if (fadeAway && Time.time - activateTime > fadeAwayTime)
            myGameObject.SetActive(false);
    }

    void Touched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
    {
        if (e != TouchAgent.ColliderTouchEvent.Touched)
            return;
        myGameObject.SetActive(false);
        if (CoinsBoard.Instance.Coins < price)
        {
            UIManager.Instance.ShowBuyCoinsWindow();
            return;
        }
        if (price > 0)
            CoinsBoard.Instance.RemoveCoins(price, true);
        bought();

        switch (item)
        {
            case CoinRequestWindowItem.TNT:
                GameplayController.Instance.CurrentGameplay.TNTBought();
                break;
            case CoinRequestWindowItem.Turbo:
                GameplayController.Instance.CurrentGameplay.TurboBought();
                break;
            case CoinRequestWindowItem.HealthBox:
                GameplayController.Instance.CurrentGameplay.HealthPackageBought();
                break;
        }
    }
}
