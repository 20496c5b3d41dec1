using UnityEngine;
using SytaVel;

/// <summary>
/// One item of a store page, a button with a title. A locked item shows its price tag, an owned
/// one the Select label and the chosen one its sign.
/// </summary>
public class OutfitSlot : MonoBehaviour
{
    public delegate void slotClicked(int index);

    public int index;
    public Transform myTransform;
    public PriceTag priceTag;
    public ColorButton button;
    public TextLocalizer titleText;
    public GameObject selectLabel;
    public GameObject selectedSign;

    SelectableItemState state;

    public SelectableItemState State
    {
        get { return state; }
    }

    public event OutfitSlot.slotClicked OnClicked;

    void Start()
    {
        button.OnPressed += button_OnPressed;
    }

    void button_OnPressed(ColorButton pressed)
    {
        if (OnClicked != null)
            OnClicked(index);
    }

    public void SetState(SelectableItemState state)
    {
        this.state = state;
        priceTag.gameObject.SetActive(state == SelectableItemState.Locked);
        selectLabel.SetActive(state == SelectableItemState.Unlocked);
        selectedSign.SetActive(state == SelectableItemState.Selected);
    }

    public void SetTitleText(Strings tag)
    {
        titleText.Tag = tag;
    }
}
