/*
 * Shows the gun upgrade page for one hero as five slots in a row. Each slot is filled from that
 * hero's sprites, gun info, upgrade price, state and a localized title. Start and SwitchCharacter
 * both go through RefreshCharacter, which stores heroIndex for later clicks and returns the hero's
 * selected gun level so the view can scroll to it. A click on a locked or unlocked slot records
 * that level as the hero's selected gun and refreshes all five slots.
 */
using UnityEngine;
using SytaVel;

public class GunsSection : StoreInnerScene
{
    public GameObject slotPrefab;
    public GunSlot sampleSlot;

    GunSlot[] slots;

    public Color selectedColor;
    public Color normalColor;

    public Sprite[] hero1GunSprites;
    public Sprite[] hero2GunSprites;
    public Sprite[] hero3GunSprites;
    public Sprite[] hero4GunSprites;


    /// <summary>
    /// Hero whose guns are shown. It is set only by RefreshCharacter and read by the click handler.
    /// </summary>
    int heroIndex;



    protected new void Start()
    {
        slots = new GunSlot[5];

        for (int i = 0; i < slots.Length; i++)
        {
            GunSlot slot;

            if (i == 0)
            {
                slot = sampleSlot;
            }
            else
            {
                slot = Instantiate(slotPrefab).GetComponent<GunSlot>();
            }

            slot.myTransform.parent = contentTransform;
            slot.name = "Gun Slot " + i;
            // Slots are 90 wide with a 20 gap and an offset of 45, so slot 4 sits at 4 * 110 + 45
            // = 485.
            slot.myTransform.localPosition = new Vector3(i * (90 + 20) + 45, 0, 0);

            slots[i] = slot;

            slots[i].index = i;
            slots[i].OnClicked += new GunSlot.slotClicked(UpdateSection_OnClicked);
        }

        scrollArea = new Rect(-310, 0, 310, 0);

        SwitchCharacter(StoreController.Instance.CurrentCharacterIndex);

        Loaded();
        // Scrolls once more to the selected gun slot after Loaded(), in addition to the scroll
        // done inside SwitchCharacter.
        ShowScrollPosition(slots[Informations.Instance.GetSelectedGunLevel(heroIndex)].myTransform.localPosition);
    }

    void UpdateSection_OnClicked(int index)
    {
        Debug.Log("Change gun request " + index);
        switch (slots[index].State)
        {
            case SelectableItemState.Locked:
                // A locked slot is taken only when HasCoins reports enough for its price tag;
                // otherwise the click does nothing.
                if (StoreController.Instance.HasCoins(slots[index].priceTag.Price))
                {
                    Informations.Instance.SetSelectedGunLevel(heroIndex, index);
                    RefreshCharacter(heroIndex);
                }
                break;
            case SelectableItemState.Unlocked:
                Informations.Instance.SetSelectedGunLevel(heroIndex, index);
                RefreshCharacter(heroIndex);
                break;
            case SelectableItemState.Selected:
                break;
            default:
                break;
        }
    }

    public override void SwitchCharacter(int heroIndex)
    {
        int indexSelected = RefreshCharacter(heroIndex);
        ShowScrollPosition(slots[indexSelected].myTransform.localPosition);
    }

    private int RefreshCharacter(int heroIndex)
    {
        this.heroIndex = heroIndex;
        int indexToScrollTo = Informations.Instance.GetSelectedGunLevel(heroIndex);
        int tagIndex = (int)GetStartTagIndexForHero(heroIndex);
        for (int i = 0; i < slots.Length; i++)
        {
            Sprite[] sprites = GetGunSprites(heroIndex);
            // Besides this slot's own gun info, each slot also receives the last gunsInfo entry of
            // the same hero.
            slots[i].SetGun(heroIndex, i, sprites[i], ItemsInfo.Instance.gunsInfo[heroIndex][i], ItemsInfo.Instance.gunsInfo[heroIndex][ItemsInfo.Instance.gunsInfo[heroIndex].Length - 1], PricesSettings.Instance.GetUpgradePrice(heroIndex, i));
            slots[i].SetState(Informations.Instance.GetGunState(heroIndex, i));

            // Titles depend on each hero's gun strings following its Gun_1 entry in enum order.
            slots[i].SetTitleText((Strings)(tagIndex + i));
        }

        return indexToScrollTo;
    }

    Strings GetStartTagIndexForHero(int heroIndex)
    {
        switch (heroIndex)
        {
            case 0:
            // Any hero index other than 1 to 3 falls back to hero 1's strings, just as
            // GetGunSprites falls back to hero 1's sprites.
            default:
                return Strings.Hero_1_Gun_1;
            case 1:
                return Strings.Hero_2_Gun_1;
            case 2:
                return Strings.Hero_3_Gun_1;
            case 3:
                return Strings.Hero_4_Gun_1;
        }
    }

    Sprite[] GetGunSprites(int heroIndex)
    {
        switch (heroIndex)
        {
            case 0:
            default:
                return hero1GunSprites;
            case 1:
                return hero2GunSprites;
            case 2:
                return hero3GunSprites;
            case 3:
                return hero4GunSprites;
        }
    }

}
