/*
 * Drives one armadillo enemy through its animations. Do starts an animation and blocks all but
 * deaths while one is playing, and CurrentAnimationFinished picks the next one. UpdateEnemy times
 * the attacks. A pooled reuse jumps out of the ground and then runs. Once the enemy is past 0.85
 * of the scene, it raises the attack sign and then leaps onto a random hero. After a leap or a
 * heavy shot it runs back at full progress, and every death clears IsAlive and sets a progress
 * that leaves the body behind.
 */
using UnityEngine;

/// <summary>
/// Enemy that rolls along its own line under the ground, jumps out into the scene, and leaps onto a
/// hero from close behind the cart; it dies on the ground or in the air.
/// </summary>
public class ArmadilloEnemy : Enemy
{
    public AnimationCurve jumpCurve;
    /// <summary>
    /// Height of the JumpOut leap; hitJumpHeight is the height of the leap in the Hit animation.
    /// </summary>
    public float jumpHeight;
    public float hitJumpHeight;
    /// <summary>
    /// Seconds from one attack to the next; the sign comes up GeneralSettings.enemyAttackAlertTime
    /// before it.
    /// </summary>
    public float attackInterval;

    private ArmadilloEnemyAnimations currentAnimation;
    /// <summary>
    /// Chosen in Hit and hurt at the top of the Hit leap.
    /// </summary>
    private Hero targetHero;
    /// <summary>
    /// Cleared when each Hit animation starts and set once damage is dealt, so each leap hurts at
    /// most once.
    /// </summary>
    private bool hit;

    public override bool IsBoss { get { return false; } }

    /// <summary>
    /// Each reuse from the pool starts by jumping out of the ground.
    /// </summary>
    protected override void OnEnable()
    {
        Do(ArmadilloEnemyAnimations.JumpOut);
    }

    protected override void SetProgressAnimationSpeed(float k)
    {
        SetClipSpeed("run", k);
    }

    /// <summary>
    /// Level 0 goes to 0 in 1 second and level 1 goes to 0.95 in 6. Later levels hold at 0.95,
    /// which is past the 0.85 that UpdateEnemy needs before raising the attack sign.
    /// </summary>
    protected override void ReachedToDestitnationAutoPilot()
    {
        switch (strategyLevel)
        {
            case 0:
                GoToPos(0, 1);
                break;
            case 1:
                GoToPos(0.95f, 6);
                break;
            default:
                StayInPosition(0.95f);
                break;
        }
    }

    /// <summary>
    /// Only deaths may cut into a playing animation.
    /// </summary>
    void Do(ArmadilloEnemyAnimations anim)
    {
        bool death = anim == ArmadilloEnemyAnimations.GotKilled1 || anim == ArmadilloEnemyAnimations.GotKilled2
            || anim == ArmadilloEnemyAnimations.GotKilledOnAir || anim == ArmadilloEnemyAnimations.GotKilledByTNTForward
            || anim == ArmadilloEnemyAnimations.GotKilledByTNTBack;
        // Run sets no animationPlaying, so a run clip never blocks the next request.
        if (animationPlaying && !death)
            return;
        currentAnimation = anim;
        // Every new animation takes the attack sign down.
        DeactivateAttackSign();
        // The clip name is the enum name lower-cased, e.g. JumpOut plays "jumpout". Only Run
        // follows the progress speed; the others play at speed 1.
        float duration = PlayAnimation(anim.ToString().ToLower(), anim == ArmadilloEnemyAnimations.Run ? ProgressK : 1);
        switch (anim)
        {
            case ArmadilloEnemyAnimations.JumpOut:
                animationPlaying = true;
                Jump(myTransform, jumpCurve, jumpHeight, duration);
                AnimationWillFinishIn(duration);
                break;
            case ArmadilloEnemyAnimations.Hit:
                animationPlaying = true;
                hit = false;
                PlayRandom(attackClips);
                Jump(myTransform, jumpCurve, hitJumpHeight, duration);
                AnimationWillFinishIn(duration);
                break;
            case ArmadilloEnemyAnimations.GotHeavyShot:
                animationPlaying = true;
                PlayRandom(maskBreakClips);
                // Drops to 0.7 progress, so he falls back while the reaction plays.
                SetProgress(0.7f);
                AnimationWillFinishIn(duration);
                break;
            case ArmadilloEnemyAnimations.GotKilledOnAir:
            case ArmadilloEnemyAnimations.GotKilled1:
            case ArmadilloEnemyAnimations.GotKilled2:
            case ArmadilloEnemyAnimations.GotKilledByTNTForward:
            case ArmadilloEnemyAnimations.GotKilledByTNTBack:
                animationPlaying = true;
                PlayRandom(deatchClips);
                // GotKilledByTNTForward is chosen when he stands right of the TNT; it moves him at
                // 1.5, and every other death at 0.5.
                SetProgress(anim == ArmadilloEnemyAnimations.GotKilledByTNTForward ? 1.5f : 0.5f);
                AnimationWillFinishIn(duration);
                IsAlive = false;
                break;
        }
    }

    protected override void CurrentAnimationFinished()
    {
        animationPlaying = false;
        switch (currentAnimation)
        {
            case ArmadilloEnemyAnimations.JumpOut:
                Run();
                break;
            case ArmadilloEnemyAnimations.GotHeavyShot:
            case ArmadilloEnemyAnimations.Hit:
                // Back to the cart's pace, and his position is fixed after the move the animation
                // made.
                SetProgress(1);
                Run();
                SetPositionAfterMovingInAnimation();
                break;
            default:
                // The dead are left behind by the cart.
                if (!IsAlive)
                    SetProgress(0);
                break;
        }
    }

    protected override void UpdateEnemy()
    {
        // While airborne no attack is timed, and a dead or pre-hit leap deals nothing.
        if (Jumping)
        {
            // The hero is hurt once, at the top of the leap.
            if (currentAnimation == ArmadilloEnemyAnimations.Hit && !hit && JumpFlow > 0.5f)
            {
                hit = true;
                if (!IsHarmless)
                    targetHero.GetHit(damageAmount);
            }
            return;
        }
        // Tutorial armadillos never attack.
        if (isForTutorial)
            return;
        // Example: attackInterval 5 and alert time 1 raise the sign 4 seconds after the last
        // attack; Hit follows once another alert time has passed since alertTime.
        if (!alerted && PosInScene > 0.85f && Time.time - lastAttackTime > attackInterval - GeneralSettings.Instance.enemyAttackAlertTime)
            ShowAttackSign();
        if (alerted && Time.time - alertTime > GeneralSettings.Instance.enemyAttackAlertTime)
            Hit();
    }

    public override void Hit()
    {
        if (!IsAlive || IsHarmless)
            return;
        base.Hit();
        // Restarts the interval that UpdateEnemy measures the next sign from.
        lastAttackTime = Time.time;
        targetHero = HeroController.Instance.GetRandomHeroForHit();
        // With no hero to hit, no leap is played and the attack is spent.
        if (targetHero != null)
            Do(ArmadilloEnemyAnimations.Hit);
    }

    public override void Run()
    {
        if (IsAlive)
            Do(ArmadilloEnemyAnimations.Run);
    }

    public override void GotHeavyShot()
    {
        // A heavy shot landing mid-leap is ignored.
        if (IsAlive && !Jumping)
            Do(ArmadilloEnemyAnimations.GotHeavyShot);
    }

    public override void Die()
    {
        // Shot while jumping, he dies in the air; otherwise one of two ground deaths is picked at
        // even odds.
        if (Jumping)
            Do(ArmadilloEnemyAnimations.GotKilledOnAir);
        else
            Do(Random.value > 0.5f ? ArmadilloEnemyAnimations.GotKilled1 : ArmadilloEnemyAnimations.GotKilled2);
    }

    public override void GotKilledByTNT(Vector3 tntPosition)
    {
        Do(myTransform.position.x > tntPosition.x ? ArmadilloEnemyAnimations.GotKilledByTNTForward : ArmadilloEnemyAnimations.GotKilledByTNTBack);
    }

}
