using UnityEngine;

/// <summary>
/// A HUD slot holding the player's TNT barrels or turbos. Its count is saved to Informations unless
/// DontSave is set, and its plus button asks to buy more.
/// </summary>
public class HudItemSlot : MonoBehaviour
{
    public Transform myTransform;
    public GameObject plusButton;
    public TextMesh countText;
    public bool isTNT;

    private int count;
    private bool dontSave;

    void Start()
    {
        plusButton.GetComponent<ColorButton>().OnPressed += plusButton_OnPressed;
    }

    public bool DontSave { set { dontSave = value; } }

    public int Count { get { return count; } }

    /// <summary>
    /// Shows a count without saving it.
    /// </summary>
    public int Remaining
    {
        set
        {
            count = value;
            countText.text = count.ToString();
        }
    }

    public void Set(int count)
    {
        Remaining = count;
        Save();
    }

    /// <summary>
    /// Takes one item if there is any; an empty slot turns the request into a wish to buy.
    /// </summary>
    public bool RequestForItem()
    {
        if (count <= 0)
        {
            BuyRequested();
            return false;
        }
        Set(count - 1);
        return true;
    }

    public void SetAddButtonEnable(bool enable)
    {
        plusButton.GetComponent<ColorButton>().myCollider.enabled = enable;
    }

    void Save()
    {
        if (dontSave)
            return;
        if (isTNT)
            Informations.Instance.TNTs = count;
        else
            Informations.Instance.Turbos = count;
    }

    void plusButton_OnPressed(ColorButton button)
    {
        BuyRequested();
    }

    void BuyRequested()
    {
        if (isTNT)
            GameplayController.Instance.CurrentGameplay.TryToBuyTNT();
        else
            GameplayController.Instance.CurrentGameplay.TryToBuyTurbo();
        CoinRequestWindow.Instance.Activate(isTNT ? CoinRequestWindowItem.TNT : CoinRequestWindowItem.Turbo, ItemBought);
    }

    void ItemBought()
    {
        Set(count + 1);
    }
}
