using UnityEngine;

/// <summary>
/// The piggy boss charges: he waits at waitPos, rushes up to the cart, butts one hero and runs back
/// to charge again. Each broken armor layer staggers him and makes him angrier, so he charges a
/// second sooner. TNT only staggers him. Each later boss of a level is tougher (SetLevel).
/// </summary>
public class PiggyBossEnemy : Enemy
{
	/// <summary>
	/// Seconds between two charges of a level 0 boss; each level and each broken layer takes one
	/// off, down to minAttackInterval.
	/// </summary>
	public float attackInterval = 8;
	public float minAttackInterval = 3;
	public float waitPos = 0.6f;
	public float chargeDuration = 1;

	private PiggyBossEnemyAnimations currentAnimation;
	private float currentAttackInterval;
	private bool charging;

	public override bool IsBoss
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Called after Activate with the boss's number in its level: each level adds half of the armor
	/// again and charges a second sooner.
	/// </summary>
	public void SetLevel(int level)
	{
		currentAttackInterval = Mathf.Max(minAttackInterval, attackInterval - level);
		for (int i = 0; i < armor.resistances.Length; i++)
		{
			armor.resistances[i] += armor.resistances[i] * level / 2;
		}
		armor.Refresh();
	}

	protected override void OnEnable()
	{
		charging = false;
		Run();
	}

	protected override void SetProgressAnimationSpeed(float k)
	{
		if (k <= 0)
		{
			return;
		}
		for (int i = 0; i < animations.Length; i++)
		{
			animations[i]["run"].speed = k;
		}
	}

	protected void Do(PiggyBossEnemyAnimations anim)
	{
		if (animationPlaying && anim != PiggyBossEnemyAnimations.GotHeavyShot && anim != PiggyBossEnemyAnimations.GotKilled)
		{
			return;
		}
		DeactivateAttackSign();
		currentAnimation = anim;
		float duration = PlayAnimation(anim.ToString().ToLower(), anim == PiggyBossEnemyAnimations.Run ? ProgressK : 1);
		switch (anim)
		{
		case PiggyBossEnemyAnimations.Hit:
			PlayRandom(attackClips);
			animationPlaying = true;
			// He stops at the cart for the butt; it lands at a third of the clip.
			RunInPlace();
			Timer.Instance.Wait(duration * 0.33f, ButtAHero, true);
			AnimationWillFinishIn(duration);
			break;

		case PiggyBossEnemyAnimations.GotHeavyShot:
			PlayRandom(maskBreakClips);
			animationPlaying = true;
			charging = false;
			SetProgress(0.5f);
			currentAttackInterval = Mathf.Max(minAttackInterval, currentAttackInterval - 1);
			AnimationWillFinishIn(duration);
			break;

		case PiggyBossEnemyAnimations.GoToRun:
			animationPlaying = true;
			SetProgress(1);
			AnimationWillFinishIn(duration);
			break;

		case PiggyBossEnemyAnimations.GotKilled:
			PlayRandom(deatchClips);
			animationPlaying = true;
			SetProgress(0);
			IsAlive = false;
			AnimationWillFinishIn(duration);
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
		switch (strategyLevel)
		{
		case 0:
			GoToPos(0.3f, 2);
			break;

		case 1:
			GoToPos(waitPos, 4);
			break;

		default:
			if (Mathf.Abs(waitPos - posInScene) < 0.1f)
			{
				SetProgressRelative(1);
			}
			else
			{
				StayInPosition(waitPos);
			}
			break;
		}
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
		if (!alerted && PosInScene > waitPos - 0.1f && Time.time - lastAttackTime > currentAttackInterval - GeneralSettings.Instance.enemyAttackAlertTime)
		{
			ShowAttackSign();
		}
		if (alerted && Time.time - lastAttackTime > currentAttackInterval)
		{
			lastAttackTime = Time.time;
			DeactivateAttackSign();
			charging = true;
			GoToPos(1.05f, chargeDuration);
		}
	}

	public override void Hit()
	{
		if (IsHarmless || animationPlaying)
		{
			return;
		}
		base.Hit();
		Do(PiggyBossEnemyAnimations.Hit);
	}

	public override void Run()
	{
		Do(PiggyBossEnemyAnimations.Run);
	}

	public override void GotHeavyShot()
	{
		if (!IsAlive)
		{
			return;
		}
		Do(PiggyBossEnemyAnimations.GotHeavyShot);
	}

	public override void Die()
	{
		Do(PiggyBossEnemyAnimations.GotKilled);
	}

	/// <summary>
	/// TNT does not kill a boss; it staggers him like a heavy shot.
	/// </summary>
	public override void GotKilledByTNT(Vector3 tntPosition)
	{
		GotHeavyShot();
	}
}
