using UnityEngine;
using SytaVel;

/// <summary>
/// Store page of the cart's rides: five horses, each bought once (with coins, or with real money
/// where its price is negative) and then ridden by choice.
/// </summary>
public class RidesSection : StoreInnerScene
{
    private static RidesSection _instance;

    public static RidesSection Instance
    {
        get { return _instance; }
    }

    public GameObject slotPrefab;
    public OutfitSlot sampleSlot;

    OutfitSlot[] slots;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    protected new void Start()
    {
        // Informations keeps five rides.
        slots = MakeSlots(sampleSlot, slotPrefab, 5, "Ride Slot ", RidesSection_OnClicked);
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].SetTitleText((Strings)((int)Strings.Horse1 + i));
            slots[i].priceTag.SetPrice(PricesSettings.Instance.ridePrices[i]);
        }
        int selected = Refresh();

        Loaded();
        ShowScrollPosition(slots[selected].myTransform.localPosition);
    }

    void RidesSection_OnClicked(int index)
    {
        // The ride's in-app item is tagged ride + index (ride4).
        if (CanSelect(slots[index], "ride" + index))
            SelectRide(index);
    }

    public void SelectRide(int index)
    {
        Informations.Instance.SetSelectedHorseLevel(index);
        Refresh();
    }

    int Refresh()
    {
        int selected = Informations.Instance.GetSelectedHorseLevel();
        for (int i = 0; i < slots.Length; i++)
            slots[i].SetState(Informations.Instance.GetHorseState(i));
        return selected;
    }
}
