using UnityEngine;

/// <summary>
/// A store page, loaded additively by its tab. Its content goes into the store's scroll area once
/// it is laid out (Loaded); pages that depend on the hero get the hero chosen in the store through
/// SwitchCharacter.
/// </summary>
public class StoreInnerScene : MonoBehaviour
{
    public Transform contentTransform;
    public bool needsCharacters;
    /// <summary>
    /// The x range the content scrolls over, from the end (xMin) to the start (xMax, at 0).
    /// </summary>
    public Rect scrollArea;

    /// <summary>
    /// A page with nothing to lay out is ready at once.
    /// </summary>
    protected void Start()
    {
        Loaded();
    }

    public void Loaded()
    {
        StoreController.Instance.InnerSceneLoaded(this);
    }

    /// <summary>
    /// Scrolls the store so that pos, a point of the content, comes to the middle of its view, as
    /// far as the move area allows.
    /// </summary>
    public void ShowScrollPosition(Vector2 pos)
    {
        StoreController.Instance.scrollableArea.ScrollTo(-pos);
    }

    /// <summary>
    /// Pages that do not depend on the hero keep their content.
    /// </summary>
    public virtual void SwitchCharacter(int heroIndex)
    {
    }

    /// <summary>
    /// Lays count slots out in a row like the guns page: the scene's sample slot first, then copies
    /// of the prefab, named name + index, each telling clicked its index. Sets the scroll area so
    /// that the row scrolls up to its last slot.
    /// </summary>
    protected OutfitSlot[] MakeSlots(OutfitSlot sample, GameObject prefab, int count, string name, OutfitSlot.slotClicked clicked)
    {
        OutfitSlot[] slots = new OutfitSlot[count];
        for (int i = 0; i < count; i++)
        {
            OutfitSlot slot = i == 0 ? sample : Instantiate(prefab).GetComponent<OutfitSlot>();
            slot.myTransform.parent = contentTransform;
            slot.name = name + i;
            slot.myTransform.localPosition = new Vector3(i * (90 + 20) + 45, 0, 0);
            slot.index = i;
            slot.OnClicked += clicked;
            slots[i] = slot;
        }
        // Five slots give -310, as on the guns page.
        float end = 240 - count * 110;
        scrollArea = new Rect(end, 0, -end, 0);
        return slots;
    }

    /// <summary>
    /// Whether a click on the slot selects its item: an owned item is selected for nothing; a
    /// locked one once paid. Coins are taken at once; a negative price starts the purchase of the
    /// in-app item tag and gives false, and the purchase's end unlocks the item.
    /// </summary>
    protected bool CanSelect(OutfitSlot slot, string tag)
    {
        switch (slot.State)
        {
            case SelectableItemState.Locked:
                return StoreController.Instance.HasCoins(slot.priceTag.Price, tag);
            case SelectableItemState.Unlocked:
                return true;
            default:
                return false;
        }
    }
}
