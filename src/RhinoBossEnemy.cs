using UnityEngine;

/// <summary>
/// The rhino boss rams the cart: he keeps pace at its back, and each ram hurts the heroes it
/// catches and may jam their guns (jamChance each). A broken armor layer knocks him back, and TNT
/// only does the same. Each later boss of a level is tougher (SetLevel).
/// </summary>
public class RhinoBossEnemy : Enemy
{
	/// <summary>
	/// Seconds between two rams of a level 0 boss; each level takes one off, down to
	/// minAttackInterval.
	/// </summary>
	public float attackInterval = 8;
	public float minAttackInterval = 4;
	public float hitChance = 0.5f;
	public float jamChance = 0.3f;

	private RhinoBossEnemyAnimations currentAnimation;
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
	/// again and rams a second sooner.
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

	protected void Do(RhinoBossEnemyAnimations anim)
	{
		if (animationPlaying && anim != RhinoBossEnemyAnimations.GotHeavyShot && anim != RhinoBossEnemyAnimations.GotKilled)
		{
			return;
		}
		DeactivateAttackSign();
		currentAnimation = anim;
		float duration = PlayAnimation(anim.ToString().ToLower(), anim == RhinoBossEnemyAnimations.Run ? ProgressK : 1);
		switch (anim)
		{
		case RhinoBossEnemyAnimations.Hit:
			PlayRandom(attackClips);
			animationPlaying = true;
			// The horn meets the cart at 40% of the clip.
			Timer.Instance.Wait(duration * 0.4f, RamTheCart, true);
			AnimationWillFinishIn(duration);
			break;

		case RhinoBossEnemyAnimations.GotHeavyShot:
			PlayRandom(maskBreakClips);
			animationPlaying = true;
			SetProgress(0.3f);
			AnimationWillFinishIn(duration);
			break;

		case RhinoBossEnemyAnimations.GoToRun:
			animationPlaying = true;
			SetProgress(1);
			AnimationWillFinishIn(duration);
			break;

		case RhinoBossEnemyAnimations.GotKilled:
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
		case RhinoBossEnemyAnimations.Hit:
			Run();
			break;

		case RhinoBossEnemyAnimations.GotHeavyShot:
			Do(RhinoBossEnemyAnimations.GoToRun);
			break;

		case RhinoBossEnemyAnimations.GoToRun:
			Run();
			SetPositionAfterMovingInAnimation();
			break;
		}
	}

	private void RamTheCart()
	{
		if (IsAlive && currentAnimation == RhinoBossEnemyAnimations.Hit && !IsHarmless)
		{
			HeroController.Instance.HurtHerosRandomly(hitChance, damageAmount);
			HeroController.Instance.MakeGunsJamRandomly(jamChance);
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
			GoToPos(1, 5);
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
		Do(RhinoBossEnemyAnimations.Hit);
	}

	public override void Run()
	{
		Do(RhinoBossEnemyAnimations.Run);
	}

	public override void GotHeavyShot()
	{
		if (!IsAlive)
		{
			return;
		}
		Do(RhinoBossEnemyAnimations.GotHeavyShot);
	}

	public override void Die()
	{
		Do(RhinoBossEnemyAnimations.GotKilled);
	}

	/// <summary>
	/// TNT does not kill a boss; it knocks him back like a heavy shot.
	/// </summary>
	public override void GotKilledByTNT(Vector3 tntPosition)
	{
		GotHeavyShot();
	}
}
