/*
 * Hero whose gun is an umbrella: it shows the open or the closed umbrella renderer depending on
 * which character animation is starting or has finished, and replays a feet animation after most
 * actions. Aim does nothing, and both reset calls only report the default state at once. Its turbo
 * coroutine splits the combined turbo power into three equal area hits spread over the animation.
 * Start casts the gun to UmbrellaGun, so the gun must be of that type.
 */
using UnityEngine;
using System.Collections;

public class Dorothy : Hero {

    public BangAnimation umbrellaEffect;
    UmbrellaGun umbrella;
    /// <summary>
    /// Enabled only for outfit index 4 and disabled for any other index.
    /// </summary>
    public Renderer[] outfit5Additionals;

    protected override void OutfitSet(int index)
    {
        if (index == 4)
        {
            for (int i = 0; i < outfit5Additionals.Length; i++)
            {
                outfit5Additionals[i].enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < outfit5Additionals.Length; i++)
            {
                outfit5Additionals[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Bang effects for this hero play the umbrella effect rather than the gun's own bang
    /// animation.
    /// </summary>
    public override BangAnimation bangAnimation
    {
        get { return umbrellaEffect; }
    }

    protected void Start()
    {
        base.Start();
        // This cast throws InvalidCastException if gun is not an UmbrellaGun.
        umbrella = (UmbrellaGun)gun;
        CloseUmbrella();
        HangingFeet();
    }

    public override void Aim(Vector3 point)
    {

    }

    /// <summary>
    /// There is no pose to restore, so both reset methods only report the default state.
    /// </summary>
    public override void BackToDefault()
    {
        ItIsInDefaultState();
    }
    public override void BackToDefaultImmediately()
    {
        ItIsInDefaultState();
    }

    protected override void BeforeDo(CharacterAnimations anim)
    {
        switch (anim)
        {
            case CharacterAnimations.Shoot:
            case CharacterAnimations.Reload:
            case CharacterAnimations.Injured:
            case CharacterAnimations.Revive:
            case CharacterAnimations.Hit:
            case CharacterAnimations.GunUnJam:
            case CharacterAnimations.Turbo:
                CloseUmbrella();
                break;
            case CharacterAnimations.GunJam:
                OpenUmbrella();
                break;
            case CharacterAnimations.CoverIn:
                OpenUmbrella();
                break;
            case CharacterAnimations.CoverOut:
                // The close is delayed by 0.15 seconds; ActionFinished also closes it when
                // CoverOut ends, so the umbrella ends up closed whichever happens first.
                Timer.Instance.Wait(0.15f, CloseUmbrella, true);
                break;
        }
    }

    protected override void ActionFinished(CharacterAnimations anim)
    {
        if (anim == CharacterAnimations.CoverOut)
        {
            CloseUmbrella();
        }
        // The feet animation restarts after every action except Injured, CoverIn and Fall.
        if (anim != CharacterAnimations.Injured && anim != CharacterAnimations.CoverIn && anim != CharacterAnimations.Fall)
        {
            HangingFeet();
        }
    }

    void HangingFeet()
    {
        // Uses the second entry of the animations array.
        animations[1].Play("feethanging");
    }

    void OpenUmbrella()
    {
        umbrella.openUmbrella.enabled = true;
        umbrella.closedUmbrella.enabled = false;
    }

    void CloseUmbrella()
    {
        umbrella.openUmbrella.enabled = false;
        umbrella.closedUmbrella.enabled = true;
    }

    protected override IEnumerator TurboAnimationHelper(float animationDuration)
    {
        // Example: a TurboPowerCombined of 90 gives 30 per hit. The waits add up, so the hits land
        // at 0.44, 0.64 and 0.84 of the animation duration.
        float everyDamage = TurboPowerCombined / 3f;

        yield return new WaitForSeconds(0.44f * animationDuration);
        EnemyController.Instance.HurtAllEnemies(everyDamage, myTransform.position, gun.turboRange);
        PlayBangAnimation();

        yield return new WaitForSeconds(0.20f * animationDuration);
        EnemyController.Instance.HurtAllEnemies(everyDamage, myTransform.position, gun.turboRange);
        PlayBangAnimation();

        yield return new WaitForSeconds(0.20f * animationDuration);
        EnemyController.Instance.HurtAllEnemies(everyDamage, myTransform.position, gun.turboRange);
        PlayBangAnimation();
    }
}
