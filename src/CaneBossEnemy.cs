using UnityEngine;

/// <summary>
/// The cane boss. He first fights with his cane, striking one hero at a time, and flinches at plain
/// shots. The first broken armor layer knocks him back and he draws the blade hidden in the cane.
/// Then he runs wild, grabs the cart, which slows it down, and cuts at every hero until a heavy
/// shot or the horse rush shakes him off, or grabDuration has passed. The last layer brings him
/// down. TNT does not kill him; it hits like a heavy shot. Each later boss of a level is tougher.
/// </summary>
public class CaneBossEnemy : Enemy
{
	/// <summary>
	/// Seconds between two strikes of a level 0 boss; each level takes one off, down to
	/// minAttackInterval. Holding the cart he cuts twice as often.
	/// </summary>
	public float attackInterval = 8;
	public float minAttackInterval = 4;
	/// <summary>
	/// The cart's speed scale while he holds it.
	/// </summary>
	public float grabbedCartSpeed = 0.5f;
	public float grabDuration = 6;

	private CaneBossEnemyAnimations currentAnimation;
	private float currentAttackInterval;
	private bool bladeOut;
	private bool grabbing;
	private float grabTime;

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
		bladeOut = false;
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
			animations[i]["wildrun"].speed = k;
		}
	}

	protected void Do(CaneBossEnemyAnimations anim)
	{
		// Heavy shots, letting go and the fall may cut any animation short.
		if (animationPlaying && anim != CaneBossEnemyAnimations.GotHeavyShot1 && anim != CaneBossEnemyAnimations.LetGoOfCart && anim != CaneBossEnemyAnimations.GotHeavyShot2)
		{
			return;
		}
		DeactivateAttackSign();
		currentAnimation = anim;
		bool running = anim == CaneBossEnemyAnimations.Run || anim == CaneBossEnemyAnimations.WildRun;
		float duration = PlayAnimation(anim.ToString().ToLower(), running ? ProgressK : 1);
		switch (anim)
		{
		case CaneBossEnemyAnimations.HitWithCane:
		case CaneBossEnemyAnimations.HitGrabbing:
			PlayRandom(attackClips);
			animationPlaying = true;
			Timer.Instance.Wait(duration * 0.5f, Strike, true);
			AnimationWillFinishIn(duration);
			break;

		case CaneBossEnemyAnimations.GotShot:
			// A flinch does not hold back his next strike.
			AnimationWillFinishIn(duration);
			break;

		case CaneBossEnemyAnimations.TakeOutBlade:
			animationPlaying = true;
			AnimationWillFinishIn(duration);
			break;

		case CaneBossEnemyAnimations.GotHeavyShot1:
		case CaneBossEnemyAnimations.LetGoOfCart:
			PlayRandom(maskBreakClips);
			animationPlaying = true;
			ReleaseTheCart();
			// Knocked back while the reaction plays; letting go, he is left standing behind.
			SetProgress(anim == CaneBossEnemyAnimations.LetGoOfCart ? 0 : 0.5f);
			AnimationWillFinishIn(duration);
			break;

		case CaneBossEnemyAnimations.GrabingTheCart:
			animationPlaying = true;
			// He holds on where he is while the cart drags him along.
			NonMoving = true;
			AnimationWillFinishIn(duration);
			break;

		case CaneBossEnemyAnimations.GotHeavyShot2:
			PlayRandom(deatchClips);
			animationPlaying = true;
			ReleaseTheCart();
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
		case CaneBossEnemyAnimations.HitWithCane:
		case CaneBossEnemyAnimations.GotShot:
			Run();
			break;

		case CaneBossEnemyAnimations.HitGrabbing:
			Do(CaneBossEnemyAnimations.CartGrabbed);
			break;

		case CaneBossEnemyAnimations.GotHeavyShot1:
			if (!bladeOut)
			{
				Do(CaneBossEnemyAnimations.TakeOutBlade);
				break;
			}
			SetProgress(1);
			Run();
			SetPositionAfterMovingInAnimation();
			break;

		case CaneBossEnemyAnimations.TakeOutBlade:
			bladeOut = true;
			SetProgress(1);
			Run();
			GoToPos(1.1f, 2);
			break;

		case CaneBossEnemyAnimations.LetGoOfCart:
			SetProgress(1);
			Run();
			SetPositionAfterMovingInAnimation();
			break;

		case CaneBossEnemyAnimations.GrabingTheCart:
			grabbing = true;
			grabTime = lastAttackTime = Time.time;
			Cart.Instance.SetSpeedScale(grabbedCartSpeed, 1);
			Do(CaneBossEnemyAnimations.CartGrabbed);
			break;
		}
	}

	private void ReleaseTheCart()
	{
		NonMoving = false;
		if (grabbing)
		{
			grabbing = false;
			Cart.Instance.SetSpeedScale(1, 1);
		}
	}

	private void Strike()
	{
		if (!IsAlive || IsHarmless)
		{
			return;
		}
		if (currentAnimation == CaneBossEnemyAnimations.HitGrabbing)
		{
			HeroController.Instance.HurtAllHeros(damageAmount);
		}
		else if (currentAnimation == CaneBossEnemyAnimations.HitWithCane)
		{
			Hero hero = HeroController.Instance.GetRandomHeroForHit();
			if (hero != null)
			{
				hero.GetHit(damageAmount);
			}
		}
	}

	/// <summary>
	/// Comes in to 0.3, then up to the cart at 1; with the blade out he runs on to 1.1 to grab it.
	/// </summary>
	protected override void ReachedToDestitnationAutoPilot()
	{
		if (strategyLevel == 0)
		{
			GoToPos(0.3f, 2);
			return;
		}
		float target = bladeOut ? 1.1f : 1;
		if (Mathf.Abs(target - posInScene) < 0.1f)
		{
			SetProgressRelative(1);
		}
		else
		{
			GoToPos(target, bladeOut ? 2 : 6);
		}
	}

	protected override void UpdateEnemy()
	{
		if (animationPlaying)
		{
			return;
		}
		if (grabbing)
		{
			// The horse rush or his own patience ends the hold.
			if (Horse.Instance.IsRunningFast || Time.time - grabTime > grabDuration)
			{
				Do(CaneBossEnemyAnimations.LetGoOfCart);
			}
			else if (Time.time - lastAttackTime > currentAttackInterval / 2)
			{
				lastAttackTime = Time.time;
				Hit();
			}
			return;
		}
		if (bladeOut)
		{
			if (PosInScene > 0.95f && !IsHarmless)
			{
				Do(CaneBossEnemyAnimations.GrabingTheCart);
			}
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
		Do(grabbing ? CaneBossEnemyAnimations.HitGrabbing : CaneBossEnemyAnimations.HitWithCane);
	}

	public override void Run()
	{
		Do(bladeOut ? CaneBossEnemyAnimations.WildRun : CaneBossEnemyAnimations.Run);
	}

	/// <summary>
	/// Only the old man with his cane flinches at a plain shot.
	/// </summary>
	public override void GotShot()
	{
		if (IsAlive && !bladeOut)
		{
			Do(CaneBossEnemyAnimations.GotShot);
		}
	}

	public override void GotHeavyShot()
	{
		if (!IsAlive)
		{
			return;
		}
		Do(grabbing ? CaneBossEnemyAnimations.LetGoOfCart : CaneBossEnemyAnimations.GotHeavyShot1);
	}

	public override void Die()
	{
		Do(CaneBossEnemyAnimations.GotHeavyShot2);
	}

	/// <summary>
	/// TNT does not kill a boss; it hits him like a heavy shot.
	/// </summary>
	public override void GotKilledByTNT(Vector3 tntPosition)
	{
		GotHeavyShot();
	}

	protected override void Deactivating()
	{
		ReleaseTheCart();
	}
}
