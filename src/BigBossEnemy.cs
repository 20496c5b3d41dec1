using UnityEngine;

/// <summary>
/// The big boss: a heavy runner that comes up behind the cart, keeps pace there and strikes every
/// hero at once. Each broken armor layer knocks him back, and TNT only does the same. Each later
/// boss of a level is tougher (SetLevel).
/// </summary>
public class BigBossEnemy : BossEnemy
{
	private BigBossEnemyAnimations currentAnimation;

	protected void Do(BigBossEnemyAnimations anim)
	{
		// A heavy shot or the death may cut any animation short; other requests wait for its end.
		if (animationPlaying && anim != BigBossEnemyAnimations.GotHeavyShot && anim != BigBossEnemyAnimations.GotKilled)
		{
			return;
		}
		currentAnimation = anim;
		float duration = Play(anim, anim == BigBossEnemyAnimations.Run);
		switch (anim)
		{
		case BigBossEnemyAnimations.Hit:
			// The blow lands halfway through the swing.
			Swing(duration, 0.5f, HitAllOfHeroes);
			break;

		case BigBossEnemyAnimations.GotHeavyShot:
			// Knocked back: he falls behind while the reaction plays.
			KnockBack(duration, 0.5f);
			break;

		case BigBossEnemyAnimations.GoToRun:
			CatchUp(duration);
			break;

		case BigBossEnemyAnimations.GotKilled:
			Fall(duration);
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
		ComeUpTo(1, 6);
	}

	protected override void Attack()
	{
		Do(BigBossEnemyAnimations.Hit);
	}

	public override void Run()
	{
		Do(BigBossEnemyAnimations.Run);
	}

	protected override void Stagger()
	{
		Do(BigBossEnemyAnimations.GotHeavyShot);
	}

	public override void Die()
	{
		Do(BigBossEnemyAnimations.GotKilled);
	}
}
