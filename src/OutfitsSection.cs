using UnityEngine;
using SytaVel;

/// <summary>
/// Store page of the chosen hero's five outfits, each bought once and then worn by choice, with the
/// hero's model wearing the chosen one. Its contents change with the hero chosen in the store.
/// </summary>
public class OutfitsSection : StoreInnerScene
{
    public GameObject slotPrefab;
    public OutfitSlot sampleSlot;
    /// <summary>
    /// One preview model per hero.
    /// </summary>
    public OutfitModel[] heroModels;
    /// <summary>
    /// Five per hero in hero order: hero h's outfit i is at h * 5 + i.
    /// </summary>
    public Material[] outfitMaterials;

    OutfitSlot[] slots;

    int heroIndex;

    protected new void Start()
    {
        // Informations keeps five outfits per hero.
        slots = MakeSlots(sampleSlot, slotPrefab, 5, "Outfit Slot ", OutfitsSection_OnClicked);

        // The store then hands over its hero through SwitchCharacter.
        Loaded();
    }

    void OutfitsSection_OnClicked(int index)
    {
        if (CanSelect(slots[index], ""))
        {
            Informations.Instance.SetSelectedOutfitIndex(heroIndex, index);
            Refresh();
        }
    }

    public override void SwitchCharacter(int heroIndex)
    {
        this.heroIndex = heroIndex;
        for (int i = 0; i < heroModels.Length; i++)
        {
            if (i == heroIndex)
                heroModels[i].Activate();
            else
                heroModels[i].Deactivate();
        }
        int selected = Refresh();
        ShowScrollPosition(slots[selected].myTransform.localPosition);
    }

    int Refresh()
    {
        int selected = Informations.Instance.GetSelectedOutfitIndex(heroIndex);
        for (int i = 0; i < slots.Length; i++)
        {
            // Outfit titles run ten per hero.
            slots[i].SetTitleText((Strings)((int)Strings.Hero_1_Outfit_1 + heroIndex * 10 + i));
            slots[i].priceTag.SetPrice(PricesSettings.Instance.GetOutfitPrice(heroIndex, i));
            slots[i].SetState(Informations.Instance.GetOutfitState(heroIndex, i));
        }
        heroModels[heroIndex].SetMaterial(outfitMaterials[heroIndex * slots.Length + selected]);
        return selected;
    }
}
