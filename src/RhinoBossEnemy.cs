using UnityEngine;

/// <summary>
/// The rhino boss rams the cart: he keeps pace at its back, and each ram hurts the heroes it
/// catches and may jam their guns (jamChance each). A broken armor layer knocks him back, and TNT
/// only does the same. Each later boss of a level is tougher (SetLevel).
/// </summary>
public class RhinoBossEnemy : BossEnemy
{
	public float hitChance = 0.5f;
	public float jamChance = 0.3f;

	private RhinoBossEnemyAnimations currentAnimation;

	protected void Do(RhinoBossEnemyAnimations anim)
	{
		if (animationPlaying && anim != RhinoBossEnemyAnimations.GotHeavyShot && anim != RhinoBossEnemyAnimations.GotKilled)
		{
			return;
		}
		currentAnimation = anim;
		float duration = Play(anim, anim == RhinoBossEnemyAnimations.Run);
		switch (anim)
		{
		case RhinoBossEnemyAnimations.Hit:
			// The horn meets the cart at 40% of the clip.
			Swing(duration, 0.4f, RamTheCart);
			break;

		case RhinoBossEnemyAnimations.GotHeavyShot:
			KnockBack(duration, 0.3f);
			break;

		case RhinoBossEnemyAnimations.GoToRun:
			CatchUp(duration);
			break;

		case RhinoBossEnemyAnimations.GotKilled:
			Fall(duration);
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
		ComeUpTo(1, 5);
	}

	protected override void Attack()
	{
		Do(RhinoBossEnemyAnimations.Hit);
	}

	public override void Run()
	{
		Do(RhinoBossEnemyAnimations.Run);
	}

	protected override void Stagger()
	{
		Do(RhinoBossEnemyAnimations.GotHeavyShot);
	}

	public override void Die()
	{
		Do(RhinoBossEnemyAnimations.GotKilled);
	}
}
