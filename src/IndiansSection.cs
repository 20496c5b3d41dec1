using UnityEngine;

/// <summary>
/// Store page of the indians who help the cart: three, each bought once (with real money where its
/// price is negative) and then taken along by choice. The agency's video plays as one joins:
/// FirstTime for the first, NextTimes for the next ones and Afterwards once the last has joined.
/// </summary>
public class IndiansSection : StoreInnerScene
{
    public GameObject slotPrefab;
    public OutfitSlot sampleSlot;
    /// <summary>
    /// One clip per IndiansVideoType, named after it.
    /// </summary>
    public Animation video;

    OutfitSlot[] slots;

    protected new void Start()
    {
        // Informations keeps three indians.
        slots = MakeSlots(sampleSlot, slotPrefab, 3, "Indian Slot ", IndiansSection_OnClicked);
        for (int i = 0; i < slots.Length; i++)
            slots[i].priceTag.SetPrice(PricesSettings.Instance.indianPrices[i]);
        Refresh();

        Loaded();
        ShowScrollPosition(Vector2.zero);
    }

    void IndiansSection_OnClicked(int index)
    {
        // The indian's in-app item is tagged indian + index.
        if (!CanSelect(slots[index], "indian" + index))
            return;
        if (slots[index].State == SelectableItemState.Locked)
        {
            UnlockIndian(index);
        }
        else
        {
            Informations.Instance.SetSelectedIndian(index);
            Refresh();
        }
    }

    public void UnlockIndian(int index)
    {
        int joined = 0;
        for (int i = 0; i < slots.Length; i++)
        {
            if (Informations.Instance.GetIndianState(i) != SelectableItemState.Locked)
                joined++;
        }
        Informations.Instance.SetSelectedIndian(index);
        Refresh();

        IndiansVideoType type = joined == 0 ? IndiansVideoType.FirstTime
            : joined + 1 < slots.Length ? IndiansVideoType.NextTimes : IndiansVideoType.Afterwards;
        video.Play(type.ToString());
    }

    void Refresh()
    {
        for (int i = 0; i < slots.Length; i++)
            slots[i].SetState(Informations.Instance.GetIndianState(i));
    }
}
