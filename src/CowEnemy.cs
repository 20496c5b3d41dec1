using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Normal enemy class
/// </summary>
public class CowEnemy : Enemy
{
	/// <summary>
	/// The die curve.
	/// </summary>
	public AnimationCurve dieCurve;

	public Transform backTransform;

	/// <summary>
	/// Defines the current animation
	/// </summary>
	private CowEnemyAnimations		currentAnimation;
	
	/// <summary>
	/// Indicates that a drummer is riding on this enemy
	/// </summary>
	private bool                    itIsRide = false;

	/// <summary>
	/// The drummer riding on this enemy
	/// </summary>
	private DrummerEnemy rider;

	/// <summary>
	/// The duration of the dying on face animation.
	/// </summary>
	private float dyingOnFaceAnimationDuration;
	
	/// <summary>
	/// Called when this object activated.
	/// </summary>
	protected override  void OnEnable ()
	{
		Run ();
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="CowEnemy"/> is invincinle.
	/// </summary>
	/// <value><c>true</c> if is invincinle; otherwise, <c>false</c>.</value>
	public override bool IsInvincinle
	{
		get
		{
			// While a drummer rides, the enemy cannot be hurt; its collider is also off until
			// RiderIsGone.
			return itIsRide;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this instance is boss.
	/// </summary>
	/// <value><c>true</c> if this instance is boss; otherwise, <c>false</c>.</value>
	public override bool IsBoss
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Sets the progress animation speed.
	/// </summary>
	/// <param name="k">The speed factor.</param>
	protected override void SetProgressAnimationSpeed (float k)
	{
		animations[0]["run"].speed = k;
	}

	/// <summary>
	/// Rider jumps on this enemy
	/// </summary>
	public void ItIsRide(DrummerEnemy rider)
	{
		this.rider = rider;

		// Disable collider
		myCollider.enabled = false;
		itIsRide = true;
	}

	/// <summary>
	/// Becomes not ride
	/// </summary>
	public void RiderIsGone()
	{
		// Undoes ItIsRide: the collider comes back, and the strategy restarts at step 0 with the
		// riderless positions.
		myCollider.enabled = true;
		// Restarting at 0 moves the enemy back to position 0.2 before it advances again.
		strategyLevel = 0;
		itIsRide = false;
		ReachedToDestitnation ();
	}

	/// <summary>
	/// The specified anim.
	/// </summary>
	/// <param name="anim">Animation indentifier.</param>
	public void Do(CowEnemyAnimations anim)
	{
		// Death animations bypass this guard so a kill always interrupts an attack or a heavy-shot
		// reaction; every other request is dropped while an animation is marked as playing.
		if (animationPlaying && 
		    anim != CowEnemyAnimations.GotKilledByTNTBack && 
		    anim != CowEnemyAnimations.GotKilledByTNTForward &&
		    anim != CowEnemyAnimations.GotKilled2 &&
		    anim != CowEnemyAnimations.GotKilled1) 
		{
			return;
		}

		// A heavy shot is ignored while the enemy is mid-jump, so it cannot restart its progress
		// and movement during a jump.
		if (anim == CowEnemyAnimations.GotHeavyShot && Jumping)
		{
			return;
		}

		DeactivateAttackSign ();

		currentAnimation = anim;
		string name = anim.ToString ().ToLower ();
		float duration = 0f;
		if (anim == CowEnemyAnimations.GotHeavyShot)
		{
			// The heavy-shot reaction plays at 1.5 times speed, which also shortens the duration
			// that drives the timers below.
			duration = PlayAnimation (name, 1.5f);
		} 
		else
		{
			// Only the run animation follows the progress speed factor; every other animation
			// plays at normal speed.
			duration = PlayAnimation (name, (anim == CowEnemyAnimations.Run)? ProgressK : 1f);
		}

		switch (anim)
		{
		case CowEnemyAnimations.GotHeavyShot:
			// First want to play the shot animation, then do the rest.
			PlayRandom(maskBreakClips, 0);
			SetProgress(0);

			// Progress stays at 0 for the first half of the reaction, then resumes at 1 halfway
			// through; with a 2 second clip that is 1 second.
			Timer.Instance.Wait(duration*0.5f, MakeItGoForward);
			AnimationWillFinishIn(duration);
			break;
		case CowEnemyAnimations.GotKilled1:
			PlayRandom(deatchClips, 0);
			SetProgress(0);
			IsAlive = false;
			break;

		case CowEnemyAnimations.GotKilled2:
			PlayRandom(deatchClips, 0);
			// Stored so the follow-up bounces in MakeItStop can be sized from the same clip
			// length.
			dyingOnFaceAnimationDuration = duration;
			SetProgress(1.2f);
			// The first bounce is 60 high and lasts 40% of the clip; the second is 10 high and
			// lasts 15%, then progress drops to 0.
			Jump (myTransform,dieCurve, 60f, duration*0.4f);
			Timer.Instance.Wait(duration*0.4f, MakeItStop);
			IsAlive = false;
			AnimationWillFinishIn(duration);
			break;

		case CowEnemyAnimations.Hit:
			Debug.Log ("attack play");
			PlayRandom(attackClips,0.2f);
			alerted = false;
			// Damage lands at 40% of the attack clip, so it matches the strike in the animation
			// rather than the start.
			Timer.Instance.Wait(duration*0.4f, HitAllOfHeroes);
			AnimationWillFinishIn(duration);
			break;
		
		case CowEnemyAnimations.GotKilledByTNTForward:
			PlayRandom(deatchClips, 0);
			SetProgress(1.5f);
			IsAlive = false;
			// Set directly here so a TNT death also blocks later non-death requests until the
			// shortened finish callback.
			animationPlaying = true;
			// The TNT deaths finish early, at 55% forward or 40% back, so progress stops while the
			// clip is still playing.
			AnimationWillFinishIn(duration*0.55f);
			break;

		case CowEnemyAnimations.GotKilledByTNTBack:
			PlayRandom(deatchClips,0);
			SetProgress(0.5f);
			IsAlive = false;
			animationPlaying = true;
			AnimationWillFinishIn(duration*0.40f);
			break;
		}
	}
	
	/// <summary>
	/// When the animation ends, call this function
	/// </summary>
	protected override void CurrentAnimationFinished()
	{
		switch (currentAnimation)
		{
		case CowEnemyAnimations.GotHeavyShot:
			SetProgress(1);
			Run();
			// The reaction moves the body inside the animation, so the logical position is synced
			// once it ends.
			SetPositionAfterMovingInAnimation();
			break;
		case CowEnemyAnimations.GotKilled1:
		case CowEnemyAnimations.GotKilled2:
			SetProgress(0);
			break;

		case CowEnemyAnimations.Hit:
			Run();
			break;
		case CowEnemyAnimations.GotKilledByTNTBack:
		case CowEnemyAnimations.GotKilledByTNTForward:
			SetProgress(0);
			break;
		}
	}

	/// <summary>
	/// Makes the falling enemy bounce once more and slow down
	/// </summary>
	private void MakeItStop()
	{
		Jump (myTransform,dieCurve, 10f, dyingOnFaceAnimationDuration*0.15f);
		Timer.Instance.Wait(dyingOnFaceAnimationDuration*0.15f, MakeItStop2);
		SetProgress(0.75f);
	}
	
	private void MakeItStop2()
	{
		SetProgress(0);
	}

	private void MakeItGoForward()
	{
		SetProgress(1f);
	}

	/// <summary>
	/// Hurts all heroes
	/// </summary>
	private void HitAllOfHeroes()
	{
		// Heroes are only hurt while the enemy is past position 1 in the scene, so an attack timed
		// after it has moved back does nothing.
		if (posInScene > 1f && !IsHarmless)
		{
			// Hurt all
			HeroController.Instance.HurtAllHeros(damageAmount);
		}
	}

	/// <summary>
	/// Launch the specified enemy strategies.
	/// </summary>
	protected override void ReachedToDestitnationAutoPilot()
	{
		// A repeat undoes the increment at the end of the method, so the same strategy step runs
		// again.
		if (repeatLevel && strategyLevel > 0)
		{
			strategyLevel--;
		}

		// With a rider the enemy holds position 0.4 so the drummer stays reachable; without one it
		// goes on to 1.1, the attack range used in UpdateEnemy.
		if (itIsRide)
		{
			switch (strategyLevel)
			{
			case 0:
				GoToPos(0.2f, 2f);
				break;

			case 1:
				GoToPos(0.4f, 4f);
				break;

			default:
				float delta = 0.4f - posInScene;
				// Once within 0.1 of the hold position it moves on and leaves; otherwise it keeps
				// correcting toward that position.
				if (Mathf.Abs(delta) < 0.1f)
				{
					// GetOut!
					SetProgressRelative(1.0f);
				}
				else
				{
					StayInPosition(0.4f);
				}
				break;
			}
		} 
		else
		{
			switch (strategyLevel)
			{
			case 0:
				GoToPos(0.2f, 2f);
				break;
				
			case 1:
				GoToPos(1.1f, 8f);
				break;
				
			default:
				float delta = 1.1f - posInScene;
				if (Mathf.Abs(delta) < 0.1f)
				{
					// GetOut!
					SetProgressRelative(1.0f);
				}
				else
				{
					StayInPosition(1.1f);
				}
				break;
			}
		}
		
		repeatLevel = false;
		strategyLevel++;
	}
	
	/// <summary>
	/// Every frame call this function
	/// </summary>
	protected override void UpdateEnemy()
	{
		if (!Jumping)
		{
			// The warning sign comes up enemyAttackAlertTime seconds before the 8 second attack
			// interval runs out, giving heroes time to react.
			if (!alerted && IsAlive && PosInScene > 1f && (Time.time - lastAttackTime) > 8f - GeneralSettings.Instance.enemyAttackAlertTime)
			{
				ShowAttackSign();
			}

			// Leaving attack range cancels the warning, so a new sign must show before the next
			// attack.
			if (PosInScene < 1f)
			{
				alerted = false;
			}

			if (alerted && PosInScene > 1.1f && IsAlive && ((Time.time - lastAttackTime) > 8f))
			{
				lastAttackTime = Time.time;
				Hit();
			}
		}
	}

	/// <summary>
	/// Die this instance
	/// </summary>
	public override void Die()
	{
		GotKilled ();
	}

	/// <summary>
	/// Gots the killed.
	/// </summary>
	private void GotKilled()
	{
		Do (CowEnemyAnimations.GotKilled1);

	}

	/// <summary>
	/// Makes the face down animation
	/// </summary>
	private void FaceDown()
	{
		Do (CowEnemyAnimations.GotKilled2);
	}

	/// <summary>
	/// Called when the animal get heavy shot
	/// </summary>
	public override void GotHeavyShot()
	{
		Do (CowEnemyAnimations.GotHeavyShot);
	}

	/// <summary>
	/// Gotkilled by a tnt.
	/// </summary>
	/// <param name="tntPosition">TNT position</param>
	public override void GotKilledByTNT (Vector3 tntPosition)
	{
		if (myTransform.position.x > tntPosition.x)
		{
			Do(CowEnemyAnimations.GotKilledByTNTForward);
		}
		else
		{
			Do(CowEnemyAnimations.GotKilledByTNTBack);
		}
	}

	/// <summary>
	/// Happens when the health of active healthbar decrements.
	/// </summary>
	protected override void HealthDecreased ()
	{
	}

	/// <summary>
	/// Attack
	/// </summary>
	public override void Hit ()
	{
		if (IsHarmless)
		{
			return;
		}

		base.Hit ();
		Do (CowEnemyAnimations.Hit);
	}
	
	/// <summary>
	/// Run
	/// </summary>
	public override void Run ()
	{
		Do (CowEnemyAnimations.Run);
	}

}
