/*
 * Drives a hedgehog enemy that alternates between running and curling into a shell, from which it
 * fires bullets at heroes. UpdateEnemy times this cycle from lastAttackTime. Do starts each body
 * animation and schedules its end through AnimationWillFinishIn. CurrentAnimationFinished then
 * applies the follow-up: swapping the body and shell objects, restoring progress and resuming the
 * run. isInShell is set when curling begins and cleared only when uncurling finishes. While it is
 * set, the head transform points at the shell, the enemy counts as invincible, and progress speed
 * drives the shell's idle clip.
 */
using UnityEngine;

public class HedgehogEnemy : Enemy {

	public Animation shellAnimations;
	public AnimationCurve jumpCurve;

	public GameObject shellGameObject;
	public GameObject bodyGameObject;
	public Transform shellTransform;

	public MeshRenderer shellRenderer;

	private HedgehogEnemyAnimations currentAnimation;

	private bool isInShell;
	private float heavyShotduration;

	public AudioClip[] shootClips;
	/// <summary>
	/// attacked limits each shell cycle to one shot; it is reset only when the hedgehog curls
	/// again.
	/// </summary>
	private bool attacked;

	public override Transform EnemyHeadTransform {
		get {
			return isInShell ? shellTransform : headTransform;
		}
	}

	public override bool IsBoss {
		get {
			return false;
		}
	}

	public override bool IsInvincinle {
		get {
			return isInShell;
		}
	}

	protected override void OnEnable() {
		shellGameObject.SetActiveRecursively(false);
		isInShell = false;
		Do(HedgehogEnemyAnimations.Run);
	}

	/// <summary>
	/// While curled, only the shell's idle speed follows k; otherwise each body Animation's run
	/// clip does.
	/// </summary>
	protected override void SetProgressAnimationSpeed (float k) {
		for(int i = 0; i < animations.Length; i++) {
			if(isInShell) {
				shellAnimations["idle"].speed = k;
			} else {
				animations[i]["run"].speed = k;
			}
		}
	}

	public void Do(HedgehogEnemyAnimations anim) {
		// While an animation is playing, only the four death animations may replace it; any other
		// request is dropped.
		if(animationPlaying && (anim != HedgehogEnemyAnimations.GotKilled1 && anim != HedgehogEnemyAnimations.GotKilled2)
		   && anim != HedgehogEnemyAnimations.GotKilledByTNT1 && anim != HedgehogEnemyAnimations.GotKilledByTNT2) {
			return;
		}
		if(anim == HedgehogEnemyAnimations.GotHeavyShot && Jumping) {
			return;
		}

		DeactivateAttackSign();

		currentAnimation = anim;
		// Clip names are the enum names lowercased, so GetRound plays "getround".
		string animName = anim.ToString().ToLower();

		// A TNT death while curled swaps back to the body object, so the death clip plays on the
		// body rather than the shell.
		if(anim == HedgehogEnemyAnimations.GotKilledByTNT1
		   || anim == HedgehogEnemyAnimations.GotKilledByTNT2) {
			if(isInShell) {
				shellGameObject.SetActiveRecursively(false);
				bodyGameObject.SetActiveRecursively(true);
			}
		}

		// Only Run scales with ProgressK; every other clip plays at speed 1.
		float duration = PlayAnimation(animName, anim == HedgehogEnemyAnimations.Run ? ProgressK : 1);
		switch(anim) {
		case HedgehogEnemyAnimations.GotHeavyShot:
			heavyShotduration = duration;
			animationPlaying = true;
			SetProgress(0.1f);
			AnimationWillFinishIn(duration);
			// The heavy shot drops progress to 0.1, and MakeItSlow restores it to 1 after a
			// quarter of the clip.
			Timer.Instance.Wait(duration * 0.25f, MakeItSlow, true);
			PlayRandom(maskBreakClips);
			break;
	
		case HedgehogEnemyAnimations.GotKilled1:
			animationPlaying = true;
			SetProgress(0);
			AnimationWillFinishIn(duration * 0.45f);
			SetProgress(0.7f);
			IsAlive = false;
			PlayRandom(deatchClips);
			break;

		case HedgehogEnemyAnimations.GotKilled2:
			animationPlaying = true;
			AnimationWillFinishIn(duration * 0.7f);
			SetProgress(0.5f);
			IsAlive = false;
			PlayRandom(deatchClips);
			break;

		case HedgehogEnemyAnimations.GetRound:
			// Curling sets progress to 1.1 when posInScene is below 0.8, and to 0.9 otherwise.
			if(posInScene < 0.8f) {
				SetProgress(1.1f);
			} else {
				SetProgress(0.9f);
			}
			isInShell = true;
			animationPlaying = true;
			// The curl is treated as finished at 80% of its clip, and the shell object appears
			// only then, in CurrentAnimationFinished.
			AnimationWillFinishIn(duration * 0.8f);
			break;

		case HedgehogEnemyAnimations.BackFromRound:
			SetProgress(0.8f);
			animationPlaying = true;
			AnimationWillFinishIn(duration);
			break;

		case HedgehogEnemyAnimations.GotKilledByTNT1:
			PlayRandom(deatchClips);
			SetProgress(1.5f);
			IsAlive = false;
			animationPlaying = true;
			AnimationWillFinishIn(duration * 0.57f);
			break;

		case HedgehogEnemyAnimations.GotKilledByTNT2:
			PlayRandom(deatchClips);
			SetProgress(0.5f);
			IsAlive = false;
			animationPlaying = true;
			AnimationWillFinishIn(duration * 0.45f);
			break;
		}
	}

	private void PlayShellAnimation(HedgehogShellAnimations anim) {
		string animName = anim.ToString().ToLower();
		shellAnimations.Play(animName);
	}

	/// <summary>
	/// animationPlaying is cleared first, so a Run requested from a case below is not blocked by
	/// the guard in Do.
	/// </summary>
	protected override void CurrentAnimationFinished () {
		animationPlaying = false;
		switch(currentAnimation) {
		case HedgehogEnemyAnimations.GotHeavyShot:
			SetProgress(1);
			Run();
			SetPositionAfterMovingInAnimation();
			break;

		case HedgehogEnemyAnimations.GotKilled1:
			SetProgress(0);
			break;

		case HedgehogEnemyAnimations.GotKilled2:
			SetProgress(0);
			break;

		case HedgehogEnemyAnimations.GotKilledByTNT1:
		case HedgehogEnemyAnimations.GotKilledByTNT2:
			SetProgress(0);
			break;

		case HedgehogEnemyAnimations.GetRound:
			SetProgress(1);
			SetPositionAfterMovingInAnimation();
			bodyGameObject.SetActiveRecursively(false);
			shellGameObject.SetActiveRecursively(true);
			PlayShellAnimation(HedgehogShellAnimations.Idle);
			break;

		case HedgehogEnemyAnimations.BackFromRound:
			SetProgress(1);
			SetPositionAfterMovingInAnimation();
			isInShell = false;
			Run();
			break;

		case HedgehogEnemyAnimations.GotKilledF:
			break;
		}
	}

	private void MakeItSlow() {
		SetProgress(1);
	}

	/// <summary>
	/// strategyLevel picks the next leg: level 0 goes to 0.1, level 1 goes to 0.5, and any higher
	/// level holds around 0.5. repeatLevel steps back one level first, so with level 1 it redoes
	/// GoToPos(0.1f, 2) and ends at level 1 again.
	/// </summary>
	protected override void ReachedToDestitnationAutoPilot () {
		if(repeatLevel && strategyLevel > 0) {
			strategyLevel--;
		}

		switch (strategyLevel) {
		case 0:
			GoToPos(0.1f, 2);
			break;

		case 1:
			GoToPos(0.5f, 6);
			break;


		default:
			// Within 0.1 of 0.5 the enemy keeps relative progress 1; farther away it is steered
			// back with StayInPosition.
			float dif = 0.5f - posInScene;
			if(Mathf.Abs(dif) < 0.1f) {
				SetProgressRelative(1);
			} else {
				StayInPosition(0.5f);
			}
			break;
		}

		repeatLevel = false;
		strategyLevel++;
	}

	public override void Run () {
		if(!IsAlive) {
			return;
		}
		Do(HedgehogEnemyAnimations.Run);
	}

	public override void Hit () {
		if(!IsAlive || IsHarmless) {
			return;
		}
		base.Hit();
		shellRenderer.material.color = Color.red;
		// The shoot clip is sped up 1.4 times: a 2.8 second clip lasts 2 seconds, bullets fire at
		// 1 second, idle resumes at 2 seconds, and the shell jump spans the same 2 seconds.
		float shootAnimSpeedFactor = 1.4f;
		shellAnimations["shoot"].speed = shootAnimSpeedFactor;
		float duration = shellAnimations["shoot"].length / shootAnimSpeedFactor;
		PlayShellAnimation(HedgehogShellAnimations.Shoot);

		PlayRandom(shootClips);
		Timer.Instance.Wait(duration / 2f, ShootBullets, true);
		Timer.Instance.Wait(duration, ShootBulletsFinished, true);

		Jump(shellGameObject.transform, jumpCurve, 35, duration);
	}

	private void ShootBullets() {
		// IsHarmless is checked again here because bullets fire half a shot later than Hit.
		if(IsHarmless) {
			return;
		}
		// One bullet is fired for each hero returned, all from the shell's position.
		Hero[] targetHeros = HeroController.Instance.ChooseHerosRandomly(0.7f);
		foreach(var targetHero in targetHeros) {
			BulletsPool.Instance.ShootBullet(shellTransform.position, targetHero, damageAmount);
		}
	}

	private void ShootBulletsFinished() {
		PlayShellAnimation(HedgehogShellAnimations.Idle);
	}
	
	public override void GotKilledByTNT(Vector3 tntPosition) {
		// An enemy to the right of the TNT plays GotKilledByTNT1; otherwise it plays
		// GotKilledByTNT2.
		if(myTransform.position.x > tntPosition.x) {
			Do(HedgehogEnemyAnimations.GotKilledByTNT1);
		} else {
			Do(HedgehogEnemyAnimations.GotKilledByTNT2);
		}
	}

	public override void GotHeavyShot () {
		if(!IsAlive || Jumping) {
			return;
		}

		Do(HedgehogEnemyAnimations.GotHeavyShot);
	}

	private void GotKilled() {
		Do(HedgehogEnemyAnimations.GotKilled1);
	}

	private void FaceDown() {
		Do(HedgehogEnemyAnimations.GotKilled2);
	}

	public override void Die () {
		if(Random.value > 0.5f) {
			GotKilled();
		} else {
			FaceDown();
		}
	}

	private void GetRound() {
		Do(HedgehogEnemyAnimations.GetRound);
	}

	private void GetBackFromRound() {
		shellGameObject.SetActiveRecursively(false);
		bodyGameObject.SetActiveRecursively(true);
		Do(HedgehogEnemyAnimations.BackFromRound);
	}

	/// <summary>
	/// Example with enemyAttackAlertTime 1: once curled, the sign shows 2 seconds after
	/// lastAttackTime. At 3 seconds the hedgehog shoots if it is past 0.3, or just marks attacked
	/// otherwise. At 4.3 seconds it uncurls and resets lastAttackTime. While uncurled, it curls
	/// again once 7 seconds have passed and it is past 0.1.
	/// </summary>
	protected override void UpdateEnemy () {
		if(!IsAlive) {
			return;
		}
		if(!Jumping) {
			if(isInShell) {
				if(!alerted && IsAlive && Time.time - lastAttackTime > 3 - GeneralSettings.Instance.enemyAttackAlertTime) {
					ShowAttackSign();
				}
				if(alerted && PosInScene < 0.3f) {
					alerted = false;
				}

				if(alerted && !attacked
				   && Time.time - lastAttackTime > 3) {
					if(PosInScene > 0.3f) {
						Hit();
					}
					attacked = true;
				}
				if(alerted && attacked
				   && Time.time - lastAttackTime > 4.3f) {
					lastAttackTime = Time.time;
					alerted = false;
					GetBackFromRound();
				}
			} else {
				if(PosInScene > 0.1f && Time.time - lastAttackTime > 7) {
					lastAttackTime = Time.time;
					attacked = false;
					GetRound();
				}
			}
		}
	}
}
