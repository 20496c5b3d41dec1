/*
 * Umbrella weapon with open and closed renderers, which its owner toggles, plus extra renderers
 * shown per level.
 */
using UnityEngine;

public class UmbrellaGun : Gun
{
    public Renderer openUmbrella;
    public Renderer closedUmbrella;
    public Renderer[] extraWeaponsRenderers;
    public Animator umbrellaEffectAnimator;

    /// <summary>
    /// Enables only the renderer at index level - 1; level 2 shows entry 1, while level 0 or a
    /// level past the array shows none.
    /// </summary>
    public void SetLevel(int level)
    {
        for (int i = 0; i < extraWeaponsRenderers.Length; i++)
        {
            extraWeaponsRenderers[i].enabled = (i == level - 1 );
        }
    }
}
