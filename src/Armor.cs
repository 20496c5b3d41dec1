using UnityEngine;

/// <summary>
/// An enemy's layers of protection, one strength per entry of resistances: the last layer is the
/// enemy himself. A shot that does not break a layer is a hit, one that breaks it knocks the armor
/// off, and breaking the last layer knocks the enemy out. Damage is scaled by EnemyController.damageK.
/// </summary>
public class Armor : MonoBehaviour
{
    public delegate void armorBreak(DamageType type);

    public int[] resistances;
    /// <summary>
    /// Piece i shows while layer i stands.
    /// </summary>
    public Renderer[] pieces;
    public event Armor.armorBreak OnArmorBreak;

    private int layer;
    private float strength;

    /// <summary>
    /// Puts back every layer after index; -1 puts them all back.
    /// </summary>
    public void Activate(int index)
    {
        layer = index + 1;
        Refresh();
    }

    /// <summary>
    /// Takes the current layer's strength again from resistances.
    /// </summary>
    public void Refresh()
    {
        strength = layer < resistances.Length ? resistances[layer] : 0;
        for (int i = 0; i < pieces.Length; i++)
            pieces[i].enabled = i >= layer;
    }

    /// <summary>
    /// Once every layer is broken, any shot knocks out again, so an enemy whose death was refused by
    /// a playing animation dies at the next shot.
    /// </summary>
    public void Damage(int amount)
    {
        DamageType result = DamageType.KnockOut;
        if (layer < resistances.Length)
        {
            strength -= amount * EnemyController.Instance.damageK;
            if (strength > 0)
                result = DamageType.Hit;
            else
            {
                layer++;
                Refresh();
                if (layer < resistances.Length)
                    result = DamageType.ArmorBreak;
            }
        }
        if (OnArmorBreak != null)
            OnArmorBreak(result);
    }
}
