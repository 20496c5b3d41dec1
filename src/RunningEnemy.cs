/*
 * Drives a running enemy that leaps onto a hero. Hit picks a random hero and plays JumpToHit.
 * Timer ends that clip early, and CurrentAnimationFinished then calls JumpOnHero to start the
 * jump. During the jump, UpdateEnemy reads JumpFlow to begin the comeback and to deal damage once.
 * RunningEnemy_OnJumpFinished, subscribed in Start, settles the enemy after landing. Deaths depend
 * on whether the enemy is jumping and which side of the TNT it is on. readyToBounceOnGround marks
 * an in-air death, so landing plays DyeOnAir instead of repositioning.
 */
using UnityEngine;

public class RunningEnemy : Enemy {
	public RotateTo rotate;
	public AnimationCurve jumpCurve;
	public AnimationCurve tntCurve;
	public float Duration;

	public Renderer[] weaponRenderers;

	private RunningEnemyAnimations currentAnimation;
	private Hero targetHero;
	private bool readyToBounceOnGround;
	private bool hit;

	public override bool IsInvincinle {
		get {
			return false;
		}
	}

	public override bool IsBoss {
		get {
			return false;
		}
	}

	protected void Start() {
		base.Start();
		OnJumpFinished += RunningEnemy_OnJumpFinished;
		// rotate is set up as a single cubic-eased turn to 90, which the in-air death plays over
		// its clip duration.
		rotate.EaseMode = GalvelioEaseMode.CubicInOut;
		rotate.MaxPlayCount = 1;
		rotate.PingPongLoop = false;
		rotate.TargetAngle = 90;
	}

	protected override void SetProgressAnimationSpeed(float k) {
		// A zero or negative k is ignored, so the run clip is never stopped or reversed here.
		if(k <= 0) {
			return;
		}
		for(int i = 0; i < animations.Length; i++) {
			animations[i]["run"].speed = k;
		}
	}

	/// <summary>
	/// Level 0 goes to 0, level 1 goes to 1, and any higher level holds around 1. This override
	/// never changes strategyLevel or repeatLevel itself.
	/// </summary>
	protected override void ReachedToDestitnationAutoPilot() {
		switch (strategyLevel) {
		case 0:
			GoToPos(0, 1);
			break;

		case 1:
			GoToPos(1, 8);
			break;


		default:
			float dif = 1 - posInScene;
			if(Mathf.Abs(dif) < 0.1f) {
				SetProgressRelative(1);
			} else {
				StayInPosition(1);
			}
			break;
		}
	}


	protected void Do(RunningEnemyAnimations anim) {
		// Only deaths may interrupt a playing animation.
		if(animationPlaying && (anim != RunningEnemyAnimations.GotKilledByTNTBack &&
		                        	anim != RunningEnemyAnimations.GotKilledByTNTForward)
		   		&& (anim != RunningEnemyAnimations.GotKilledOnAir && anim != RunningEnemyAnimations.DyeOnAir)
		   		&& anim != RunningEnemyAnimations.GotKilled && anim != RunningEnemyAnimations.FaceDown) {
			return;
		}
		if(anim == RunningEnemyAnimations.GotHeavyShot && Jumping) {
			return;
		}
		currentAnimation = anim;

		string animName = anim.ToString().ToLower();

		DeactivateAttackSign();

		float duration = PlayAnimation(animName, anim == RunningEnemyAnimations.Run ? ProgressK : 1);
		switch(anim) {
		case RunningEnemyAnimations.JumpToHit:
			animationPlaying = true;
			// JumpToHit ends through Timer at 45% of its clip, calling CurrentAnimationFinished
			// directly rather than through AnimationWillFinishIn.
			Timer.Instance.Wait(duration * 0.45f, CurrentAnimationFinished, true);
			break;

		case RunningEnemyAnimations.Comeback:
		case RunningEnemyAnimations.GotShot:
		case RunningEnemyAnimations.GotHeavyShot:
			animationPlaying = true;
			if(anim == RunningEnemyAnimations.GotHeavyShot) {
				PlayRandom(maskBreakClips);
				SetProgress(0.65f);
			}
			AnimationWillFinishIn(duration);
			break;

		case RunningEnemyAnimations.GotKilledByTNTBack:
			PlayRandom(deatchClips);
			SetProgress(Random.Range(0.2f, 0.45f));
			// Example: with a 2 second clip and a share of 0.5, the jump lasts 1 second and the
			// animation finishes at 1.02 seconds, just after landing.
			float jumpShareBack = Random.Range(0.45f, 0.63f);
			Jump(myTransform, jumpCurve, Random.Range(60, 90), duration * jumpShareBack);
			AnimationWillFinishIn(duration * (jumpShareBack + 0.01f));
			IsAlive = false;
			break;

		case RunningEnemyAnimations.GotKilledByTNTForward:
			PlayRandom(deatchClips);
			// A forward TNT death pushes progress to 1.5 to 1.9, while the backward one uses 0.2
			// to 0.45.
			SetProgress(Random.Range(1.5f, 1.9f));
			float jumpShareForward = Random.Range(0.45f, 0.63f);
			Jump(myTransform, jumpCurve, Random.Range(60, 90), duration * jumpShareForward);
			AnimationWillFinishIn(duration * (jumpShareForward + 0.01f));
			IsAlive = false;
			break;

		case RunningEnemyAnimations.GotKilled:
			PlayRandom(deatchClips);
			AnimationWillFinishIn(duration * 0.45f);
			SetProgress(0.7f);
			IsAlive = false;
			break;

		case RunningEnemyAnimations.FaceDown:
			PlayRandom(deatchClips);
			AnimationWillFinishIn(duration);
			SetProgress(1.2f);
			IsAlive = false;
			break;

		case RunningEnemyAnimations.GotKilledOnAir:
			PlayRandom(deatchClips);
			animationPlaying = true;
			SetProgress(0.3f);
			rotate.Duration = duration;
			rotate.PlayFromBegining();
			// This flag makes the landing play DyeOnAir instead of returning the enemy to its
			// place.
			readyToBounceOnGround = true;
			AnimationWillFinishIn(duration);
			IsAlive = false;
			break;

		case RunningEnemyAnimations.DyeOnAir:
			PlayRandom(deatchClips);
			animationPlaying = true;
			SetProgress(0);
			AnimationWillFinishIn(duration);
			break;
		}
	}


	protected override void CurrentAnimationFinished () {
		animationPlaying = false;
		switch(currentAnimation) {
		case RunningEnemyAnimations.JumpToHit:
			JumpOnHero();
			break;

		case RunningEnemyAnimations.Comeback:
		case RunningEnemyAnimations.GotShot:
		case RunningEnemyAnimations.GotHeavyShot:
			SetProgress(1);
			Run();
			SetPositionAfterMovingInAnimation();
			break;

		case RunningEnemyAnimations.GotKilledByTNTForward:
		case RunningEnemyAnimations.GotKilledByTNTBack:
			SetProgress(0);
			break;

		case RunningEnemyAnimations.GotKilled:
			SetProgress(0);
			break;

		case RunningEnemyAnimations.FaceDown:
			SetProgress(0);
			break;

		case RunningEnemyAnimations.GotKilledOnAir:
			readyToBounceOnGround = true;
			break;
		}
	}


	/// <summary>
	/// Example: with the hero 125 units ahead, speed 10 and Duration 2, the gap is 125 - 25 = 100.
	/// Progress is then 100 / 20 + 1 = 6 for the jump.
	/// </summary>
	private void JumpOnHero() {
		// hit is reset for every jump so each leap damages its target once.
		hit = false;
		float halfScreen = 25;
		float gap = targetHero.myTransform.position.x - myTransform.position.x - halfScreen;
		SetProgress(gap / (speed * Duration) + 1);

		Jump(myTransform, jumpCurve, 150, Duration);
		PlayRandom(attackClips);
	}

	protected override void UpdateEnemy ()
	{
		if(!IsAlive) {
			return;
		}
		if(Jumping) {
			// The comeback starts once the jump is 62% through. Repeated calls are ignored by Do,
			// because Comeback sets animationPlaying. Damage lands at 75%.
			if(!readyToBounceOnGround && JumpFlow > 0.62f) {
				ComebackAfterHit();
			}
			if(!readyToBounceOnGround && !hit && JumpFlow > 0.75f) {
				hit = true;
				if(!IsHarmless) {
					targetHero.GetHit(damageAmount);
				}
			}
		} else {
			if(isForTutorial) {
				return;
			}
			// The sign appears once the enemy is past 0.9 and 8 - enemyAttackAlertTime seconds
			// have passed since the last attack.
			if(!alerted && IsAlive && PosInScene > 0.9f && Time.time - lastAttackTime > 8 - GeneralSettings.Instance.enemyAttackAlertTime) {
				ShowAttackSign();
			}
			if(alerted && PosInScene < 0.9f) {
				alerted = false;
			}

			if(alerted && PosInScene > 0.9f) {
				// Attacks once alerted past 0.9, gated by alertTime and enemyAttackAlertTime.
				if(alertTime == 0 || Time.time - alertTime > GeneralSettings.Instance.enemyAttackAlertTime) {
					Hit();
				}
			}
		}
	}

	private void RunningEnemy_OnJumpFinished() {
		if(IsAlive) {
			// An enemy that lands alive is set to progress 0.85.
			SetProgress(0.85f);
		}
		if(readyToBounceOnGround) {
			Do(RunningEnemyAnimations.DyeOnAir);
		} else {
			SetPositionAfterMovingInAnimation();
		}
	}


	protected override void OnEnable () {
		// The armor is cast to MultiSetArmor, and only the weapon renderer whose position matches
		// its SetIndex stays enabled.
		int index = ((MultiSetArmor)armor).SetIndex;
		for(int i = 0; i < weaponRenderers.Length; i++) {
			weaponRenderers[i].enabled = i == index;
		}
		rotate.TargetTransform.rotation = Quaternion.identity;
		readyToBounceOnGround = false;
		Run();
	}

	public override void Run() {
		if(!IsAlive) {
			return;
		}

		Do(RunningEnemyAnimations.Run);
	}

	public override void Hit() {
		if(!IsAlive || IsHarmless) {
			return;
		}
		base.Hit();
		// lastAttackTime is updated before a target is chosen, so a null target still restarts the
		// 8 second wait.
		lastAttackTime = Time.time;
		targetHero = HeroController.Instance.GetRandomHeroForHit();
		if(targetHero != null) {
			Do(RunningEnemyAnimations.JumpToHit);
		}
	}

	private void ComebackAfterHit() {
		if(!IsAlive) {
			return;
		}
		Do(RunningEnemyAnimations.Comeback);
	}

	public override void GotKilledByTNT(Vector3 tntPosition) {
		if(myTransform.position.x > tntPosition.x) {
			Do(RunningEnemyAnimations.GotKilledByTNTForward);
		} else {
			Do(RunningEnemyAnimations.GotKilledByTNTBack);
		}
	}
	
	public override void GotHeavyShot() {
		if(!IsAlive || Jumping)  {
			return;
		}
		Do(RunningEnemyAnimations.GotHeavyShot);
	}

	private void GotKilled() {
		Do(RunningEnemyAnimations.GotKilled);
	}

	private void FaceDown() {
		Do(RunningEnemyAnimations.FaceDown);
	}

	private void GotKilledOnAir() {
		Do(RunningEnemyAnimations.GotKilledOnAir);
	}


	public void HitByCart() {
		if(!IsAlive) {
			return;
		}
		// HitByCart1 and HitByCart2 have no case in Do, so they only play their clip.
		if(Random.value > 0.5f) {
			Do(RunningEnemyAnimations.HitByCart1);
		} else {
			Do(RunningEnemyAnimations.HitByCart2);
		}
	}


	/// <summary>
	/// A jumping enemy always dies in the air; on the ground, either death is chosen with even
	/// odds.
	/// </summary>
	public override void Die() {
		if(Jumping) {
			GotKilledOnAir();
		} else {
			if(Random.value > 0.5f) {
				GotKilled();
			} else {
				FaceDown();
			}
		}
	}

	/// <summary>
	/// This empty override keeps the base HealthDecreased body from running for this enemy.
	/// </summary>
	protected override void HealthDecreased() {
	}

}
