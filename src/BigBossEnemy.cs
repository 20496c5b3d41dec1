using UnityEngine;

/// <summary>
/// The big boss: a heavy runner that comes up behind the cart, keeps pace there and strikes every
/// hero at once. Each broken armor layer knocks him back, and TNT only does the same. Each later
/// boss of a level is tougher (SetLevel).
/// </summary>
public class BigBossEnemy : Enemy
{
	/// <summary>
	/// Seconds between two strikes of a level 0 boss; each level takes one off, down to
	/// minAttackInterval.
	/// </summary>
	public float attackInterval = 8;
	public float minAttackInterval = 4;

	private BigBossEnemyAnimations currentAnimation;
	private float currentAttackInterval;

	public override bool IsBoss
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Called after Activate with the boss's number in its level: each level adds half of the armor
	/// again and strikes a second sooner.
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

	protected void Do(BigBossEnemyAnimations anim)
	{
		// A heavy shot or the death may cut any animation short; other requests wait for its end.
		if (animationPlaying && anim != BigBossEnemyAnimations.GotHeavyShot && anim != BigBossEnemyAnimations.GotKilled)
		{
			return;
		}
		DeactivateAttackSign();
		currentAnimation = anim;
		float duration = PlayAnimation(anim.ToString().ToLower(), anim == BigBossEnemyAnimations.Run ? ProgressK : 1);
		switch (anim)
		{
		case BigBossEnemyAnimations.Hit:
			PlayRandom(attackClips);
			animationPlaying = true;
			// The blow lands halfway through the swing.
			Timer.Instance.Wait(duration * 0.5f, HitAllOfHeroes, true);
			AnimationWillFinishIn(duration);
			break;

		case BigBossEnemyAnimations.GotHeavyShot:
			PlayRandom(maskBreakClips);
			animationPlaying = true;
			// Knocked back: he falls behind while the reaction plays.
			SetProgress(0.5f);
			AnimationWillFinishIn(duration);
			break;

		case BigBossEnemyAnimations.GoToRun:
			animationPlaying = true;
			SetProgress(1);
			AnimationWillFinishIn(duration);
			break;

		case BigBossEnemyAnimations.GotKilled:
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
		case BigBossEnemyAnimations.Hit:
			Run();
			break;

		case BigBossEnemyAnimations.GotHeavyShot:
			Do(BigBossEnemyAnimations.GoToRun);
			break;

		case BigBossEnemyAnimations.GoToRun:
			Run();
			SetPositionAfterMovingInAnimation();
			break;
		}
	}

	private void HitAllOfHeroes()
	{
		// A heavy shot or death during the swing cancels the blow.
		if (IsAlive && currentAnimation == BigBossEnemyAnimations.Hit && !IsHarmless)
		{
			HeroController.Instance.HurtAllHeros(damageAmount);
		}
	}

	/// <summary>
	/// Comes in to 0.3, then up to the cart at 1, and keeps pace there.
	/// </summary>
	protected override void ReachedToDestitnationAutoPilot()
	{
		switch (strategyLevel)
		{
		case 0:
			GoToPos(0.3f, 2);
			break;

		case 1:
			GoToPos(1, 6);
			break;

		default:
			if (Mathf.Abs(1 - posInScene) < 0.1f)
			{
				SetProgressRelative(1);
			}
			else
			{
				StayInPosition(1);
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
		// The sign comes up enemyAttackAlertTime before the strike, as with the other enemies.
		if (!alerted && PosInScene > 0.9f && Time.time - lastAttackTime > currentAttackInterval - GeneralSettings.Instance.enemyAttackAlertTime)
		{
			ShowAttackSign();
		}
		if (alerted && Time.time - lastAttackTime > currentAttackInterval)
		{
			lastAttackTime = Time.time;
			Hit();
		}
	}

	public override void Hit()
	{
		if (IsHarmless || animationPlaying)
		{
			return;
		}
		base.Hit();
		Do(BigBossEnemyAnimations.Hit);
	}

	public override void Run()
	{
		Do(BigBossEnemyAnimations.Run);
	}

	public override void GotHeavyShot()
	{
		if (!IsAlive)
		{
			return;
		}
		Do(BigBossEnemyAnimations.GotHeavyShot);
	}

	public override void Die()
	{
		Do(BigBossEnemyAnimations.GotKilled);
	}

	/// <summary>
	/// TNT does not kill a boss; it knocks him back like a heavy shot.
	/// </summary>
	public override void GotKilledByTNT(Vector3 tntPosition)
	{
		GotHeavyShot();
	}
}
