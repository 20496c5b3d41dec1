using UnityEngine;

/// <summary>
/// The board that shows the player's coins, kept in Informations.Coins. Its plus button asks for
/// more coins through OnCoinRequest unless touch is locked.
/// </summary>
public class CoinsBoard : MonoBehaviour
{
    private static CoinsBoard _instance;
    public static CoinsBoard Instance
    {
        get { return _instance; }
    }

    public delegate void coinRequest();
    public event coinRequest OnCoinRequest;

    public GameObject myGameObject;
    public TextMesh coinsText;
    public ColorButton plusButton;
    public AudioSource coinSound;
    /// <summary>
    /// Coins a second the shown number runs up by when coins are added with a roll.
    /// </summary>
    public float rollSpeed = 500;

    private bool lockTouch;
    private float shownCoins;

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
        plusButton.OnPressed += plusButton_OnPressed;
        Reset();
    }

    public int Coins
    {
        get { return Informations.Instance.Coins; }
    }

    public bool LockTouch
    {
        set { lockTouch = value; }
    }

    public CoinsBoardState State
    {
        set
        {
            myGameObject.SetActive(value != CoinsBoardState.None);
            plusButton.myGameObject.SetActive(value == CoinsBoardState.All);
        }
    }

    public void AddCoins(int coins)
    {
        AddCoins(coins, true, true, true);
    }

    /// <summary>
    /// save keeps the new total in Informations; roll runs the shown number up to it instead of
    /// showing it at once; sound plays the coin sound.
    /// </summary>
    public void AddCoins(int coins, bool save, bool roll, bool sound)
    {
        if (save)
            Informations.Instance.Coins += coins;
        if (!roll)
            ShowCoins(shownCoins + coins);
        if (sound && coinSound != null)
            coinSound.Play();
    }

    public void RemoveCoins(int coins, bool save)
    {
        if (save)
            Informations.Instance.Coins -= coins;
        ShowCoins(shownCoins - coins);
    }

    /// <summary>
    /// Shows the saved coins at once.
    /// </summary>
    public void Reset()
    {
        ShowCoins(Coins);
    }

    void Update()
    {
        if (shownCoins < Coins)
            ShowCoins(Mathf.Min(Coins, shownCoins + rollSpeed * Time.unscaledDeltaTime));
    }

    void ShowCoins(float coins)
    {
        shownCoins = coins;
        coinsText.text = GeneralSettings.GetNumberWithCommas((int)coins);
    }

    void plusButton_OnPressed(ColorButton button)
    {
        if (lockTouch)
            return;
        if (OnCoinRequest != null)
            OnCoinRequest();
    }
}
