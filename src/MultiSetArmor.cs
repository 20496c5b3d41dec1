using UnityEngine;

/// <summary>
/// Armor that comes in several looks; only the chosen set shows.
/// </summary>
public class MultiSetArmor : Armor
{
    public Renderer[] sets;

    private int setIndex;

    public int SetIndex { get { return setIndex; } }

    public void SetArmorSetIndex(int index)
    {
        setIndex = index;
        for (int i = 0; i < sets.Length; i++)
            sets[i].enabled = i == index;
    }
}
