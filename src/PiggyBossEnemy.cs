using UnityEngine;

/// <summary>
/// The piggy boss charges: he waits at waitPos, rushes up to the cart, butts one hero and runs back
/// to charge again. Each broken armor layer staggers him and makes him angrier, so he charges a
/// second sooner. TNT only staggers him. Each later boss of a level is tougher (SetLevel).
/// </summary>
public class PiggyBossEnemy : BossEnemy
{
	public float waitPos = 0.6f;
	public float chargeDuration = 1;

	private PiggyBossEnemyAnimations currentAnimation;
	private bool charging;

	protected override void OnEnable()
	{
		charging = false;
		base.OnEnable();
	}

	protected void Do(PiggyBossEnemyAnimations anim)
	{
		if (animationPlaying && anim != PiggyBossEnemyAnimations.GotHeavyShot && anim != PiggyBossEnemyAnimations.GotKilled)
		{
			return;
		}
		currentAnimation = anim;
		float duration = Play(anim, anim == PiggyBossEnemyAnimations.Run);
		switch (anim)
		{
		case PiggyBossEnemyAnimations.Hit:
			// He stops at the cart for the butt; it lands at a third of the clip.
			RunInPlace();
			Swing(duration, 0.33f, ButtAHero);
			break;

		case PiggyBossEnemyAnimations.GotHeavyShot:
			charging = false;
			currentAttackInterval = Mathf.Max(minAttackInterval, currentAttackInterval - 1);
			KnockBack(duration, 0.5f);
			break;

		case PiggyBossEnemyAnimations.GoToRun:
			CatchUp(duration);
			break;

		case PiggyBossEnemyAnimations.GotKilled:
			Fall(duration);
			break;
		}
	}

	protected override void CurrentAnimationFinished()
	{
		animationPlaying = false;
		switch (currentAnimation)
		{
		case PiggyBossEnemyAnimations.Hit:
			Run();
			GoToPos(waitPos, 1.5f);
			break;

		case PiggyBossEnemyAnimations.GotHeavyShot:
			Do(PiggyBossEnemyAnimations.GoToRun);
			break;

		case PiggyBossEnemyAnimations.GoToRun:
			Run();
			SetPositionAfterMovingInAnimation();
			break;
		}
	}

	private void ButtAHero()
	{
		if (IsAlive && currentAnimation == PiggyBossEnemyAnimations.Hit && !IsHarmless)
		{
			Hero hero = HeroController.Instance.GetRandomHeroForHit();
			if (hero != null)
			{
				hero.GetHit(damageAmount);
			}
		}
	}

	/// <summary>
	/// Comes in to 0.3, then to waitPos, and waits there between charges.
	/// </summary>
	protected override void ReachedToDestitnationAutoPilot()
	{
		ComeUpTo(waitPos, 4);
	}

	protected override void UpdateEnemy()
	{
		if (animationPlaying)
		{
			return;
		}
		if (charging)
		{
			if (PosInScene > 1)
			{
				charging = false;
				if (IsHarmless)
				{
					GoToPos(waitPos, 1.5f);
				}
				else
				{
					Hit();
				}
			}
			return;
		}
		if (AttackDue(waitPos - 0.1f))
		{
			DeactivateAttackSign();
			charging = true;
			GoToPos(1.05f, chargeDuration);
		}
	}

	protected override void Attack()
	{
		Do(PiggyBossEnemyAnimations.Hit);
	}

	public override void Run()
	{
		Do(PiggyBossEnemyAnimations.Run);
	}

	protected override void Stagger()
	{
		Do(PiggyBossEnemyAnimations.GotHeavyShot);
	}

	public override void Die()
	{
		Do(PiggyBossEnemyAnimations.GotKilled);
	}
}
