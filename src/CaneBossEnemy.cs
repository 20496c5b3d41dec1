using UnityEngine;

/// <summary>
/// The cane boss. He first fights with his cane, striking one hero at a time, and flinches at plain
/// shots. The first broken armor layer knocks him back and he draws the blade hidden in the cane.
/// Then he runs wild, grabs the cart, which slows it down, and cuts at every hero until a heavy
/// shot or the horse rush shakes him off, or grabDuration has passed. The last layer brings him
/// down. TNT does not kill him; it hits like a heavy shot. Each later boss of a level is tougher.
/// </summary>
public class CaneBossEnemy : BossEnemy
{
	/// <summary>
	/// The cart's speed scale while he holds it.
	/// </summary>
	public float grabbedCartSpeed = 0.5f;
	public float grabDuration = 6;

	private CaneBossEnemyAnimations currentAnimation;
	private bool bladeOut;
	private bool grabbing;
	private float grabTime;

	protected override void OnEnable()
	{
		bladeOut = false;
		base.OnEnable();
	}

	protected override void SetProgressAnimationSpeed(float k)
	{
		base.SetProgressAnimationSpeed(k);
		SetClipSpeed("wildrun", k);
	}

	protected void Do(CaneBossEnemyAnimations anim)
	{
		// Heavy shots, letting go and the fall may cut any animation short.
		if (animationPlaying && anim != CaneBossEnemyAnimations.GotHeavyShot1 && anim != CaneBossEnemyAnimations.LetGoOfCart && anim != CaneBossEnemyAnimations.GotHeavyShot2)
		{
			return;
		}
		currentAnimation = anim;
		float duration = Play(anim, anim == CaneBossEnemyAnimations.Run || anim == CaneBossEnemyAnimations.WildRun);
		switch (anim)
		{
		case CaneBossEnemyAnimations.HitWithCane:
		case CaneBossEnemyAnimations.HitGrabbing:
			Swing(duration, 0.5f, Strike);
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
			ReleaseTheCart();
			// Letting go, he is left standing behind.
			KnockBack(duration, anim == CaneBossEnemyAnimations.LetGoOfCart ? 0 : 0.5f);
			break;

		case CaneBossEnemyAnimations.GrabingTheCart:
			animationPlaying = true;
			// He holds on where he is while the cart drags him along.
			NonMoving = true;
			AnimationWillFinishIn(duration);
			break;

		case CaneBossEnemyAnimations.GotHeavyShot2:
			ReleaseTheCart();
			Fall(duration);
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
			// The horse rush or his own patience ends the hold; till then he cuts twice as often.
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
		if (AttackDue(0.9f))
		{
			Hit();
		}
	}

	protected override void Attack()
	{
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

	protected override void Stagger()
	{
		Do(grabbing ? CaneBossEnemyAnimations.LetGoOfCart : CaneBossEnemyAnimations.GotHeavyShot1);
	}

	public override void Die()
	{
		Do(CaneBossEnemyAnimations.GotHeavyShot2);
	}

	protected override void Deactivating()
	{
		ReleaseTheCart();
	}
}
