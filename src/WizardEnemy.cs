/*
 * Drives a hovering enemy that casts pooled magic at heroes. Start loops leftAndRightMoveTo in
 * ping-pong. UpdateEnemy counts time since lastAttackTime, shows the attack sign, then calls Hit.
 * Hit plays the cast and activates a WizardMagic taken from WizardMagicPool. A heavy shot or a
 * death deactivates a magic that is not yet OnTheGo. The autopilot walks the wizard through fixed
 * positions before holding around 0.4.
 */
using UnityEngine;

public class WizardEnemy : Enemy {

	public MoveTo leftAndRightMoveTo;

	public Sprite bulletSprite;
	public Transform wandTransform;

	public WizardBehavior behavior;
	public bool upAndDownMove;

	private WizardEnemyAnimations currentAnimation;
	private int animationRequests;

	private bool firstAttack;

	private WizardMagic magic;

	public override bool IsBoss {
		get {
			return false;
		}
	}

	protected void Start() {
		base.Start();
		leftAndRightMoveTo.Duration = 2;
		leftAndRightMoveTo.EaseMode = GalvelioEaseMode.Linear;
		leftAndRightMoveTo.MaxPlayCount = 0;
		leftAndRightMoveTo.PingPongLoop = true;
		if(upAndDownMove) {
			// The hover offset is 50 on the y axis when upAndDownMove is set, and 20 otherwise,
			// over a 2 second linear leg.
			leftAndRightMoveTo.Destination = new Vector3(0, 50, 0);
		} else {
			leftAndRightMoveTo.Destination = new Vector3(0, 20, 0);
		}
		leftAndRightMoveTo.PlayFromBegining();
	}

	protected override void OnEnable () {
		firstAttack = true;
		// Resetting lastAttackTime here makes a newly enabled wizard wait the full delay before
		// its first cast.
		lastAttackTime = Time.time;
	}

	protected override void SetProgressAnimationSpeed(float k) {
		for(int i = 0; i < animations.Length; i++) {
			animations[i]["run"].speed = k;
		}
	}

	protected void Do(WizardEnemyAnimations anim) {
		// Only GotKilled and GotKilledF may interrupt a playing animation.
		if(animationPlaying && (anim != WizardEnemyAnimations.GotKilled && anim != WizardEnemyAnimations.GotKilledF)) {
			return;
		}

		currentAnimation = anim;
		string animName = anim.ToString().ToLower();

		DeactivateAttackSign();

		float duration = PlayAnimation(animName, anim == WizardEnemyAnimations.Run ? ProgressK : 1);
		switch(anim) {
		case WizardEnemyAnimations.Hit:
			PlayRandom(attackClips);
			alerted = false;
			AnimationWillFinishIn(duration);
			if(!IsHarmless) {
				// The magic is kept in a field so that a later heavy shot or death can cancel it
				// before it is launched.
				magic = WizardMagicPool.Instance.GetFreeWizardMagic();
				magic.Activate(wandTransform, bulletSprite, behavior, damageAmount, this, 3f, -1f, true);
				PlayRandom(attackClips, 2);
			}
			break;

		case WizardEnemyAnimations.GotHeavyShot:
			PlayRandom(maskBreakClips);
			SetProgress(0.6f);
			// The heavy shot drops progress to 0.6, and SetProgressToNormal raises it to 0.9 after
			// a quarter of the clip, but only if the wizard is still alive.
			Timer.Instance.Wait(duration * 0.25f, SetProgressToNormal, true);
			AnimationWillFinishIn(duration);
			if(magic != null && !magic.OnTheGo) {
				magic.Deactivate();
			}
			break;

		case WizardEnemyAnimations.GotKilled:
			PlayRandom(deatchClips);
			SetProgress(0);
			AnimationWillFinishIn(duration);
			if(magic != null && !magic.OnTheGo) {
				magic.Deactivate();
			}
			IsAlive = false;
			break;

		case WizardEnemyAnimations.RunF:
			break;

		case WizardEnemyAnimations.HitF:
			break;

		case WizardEnemyAnimations.GotKilledF:
			break;

		}
	}

	protected override void CurrentAnimationFinished () {
		animationPlaying = false;
		switch(currentAnimation) {
		case WizardEnemyAnimations.Hit:
			Run();
			break;

		case WizardEnemyAnimations.GotHeavyShot:
			if(IsAlive) {
				SetProgress(1);
				Run();
				SetPositionAfterMovingInAnimation();
			}
			break;

		case WizardEnemyAnimations.GotKilled:
			break;

		case WizardEnemyAnimations.RunF:
			break;

		case WizardEnemyAnimations.HitF:
			break;

		case WizardEnemyAnimations.GotKilledF:
			break;

		}
	}

	/// <summary>
	/// Levels 0 to 3 visit 0.1, 0.4, 0.3 and 0.5, each with 2. Higher levels hold around 0.4.
	/// repeatLevel steps back one level to redo the previous leg.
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
			GoToPos(0.4f, 2);
			break;

		case 2:
			GoToPos(0.3f, 2);
			break;

		case 3:
			GoToPos(0.5f, 2);
			break;


		default:
			float dif = 0.4f - posInScene;
			if(Mathf.Abs(dif) < 0.1f) {
				SetProgressRelative(1);
			} else {
				StayInPosition(0.4f);
			}
			break;
		}

		repeatLevel = false;
		strategyLevel++;
	}

	private void SetProgressToNormal() {
		if(IsAlive) {
			SetProgress(0.9f);
		}
	}

	private void OnGUI() {
	}

	#region AbstractMethods

	public override void Die () {
		Do(WizardEnemyAnimations.GotKilled);
	}

	public override void Run () {
		Do(WizardEnemyAnimations.Run);
	}

	public override void GotHeavyShot () {
		Do(WizardEnemyAnimations.GotHeavyShot);
	}

	/// <summary>
	/// TNT uses the same death animation as Die, whatever the TNT position.
	/// </summary>
	public override void GotKilledByTNT (Vector3 tntPosition) {
		Do(WizardEnemyAnimations.GotKilled);
	}

	public override void Hit() {
		if(IsHarmless) {
			return;
		}
		base.Hit();
		Do (WizardEnemyAnimations.Hit);
	}
	#endregion

	protected override void UpdateEnemy() {
		if(!Jumping) {

			float attackReadyTime = 8;
			// After its first cast, a MakeGunsJam wizard waits 15 seconds between attacks; every
			// other wizard waits 8. Example: with enemyAttackAlertTime 2, the sign shows at 6
			// seconds and the cast happens at 8.
			if(behavior == WizardBehavior.MakeGunsJam && !firstAttack) {
				attackReadyTime = 15;
			}
			if(!alerted && IsAlive && PosInScene > 0.3f && Time.time - lastAttackTime > attackReadyTime - GeneralSettings.        Instance.       enemyAttackAlertTime) {
				ShowAttackSign();
			}
			if(alerted && PosInScene < 0.3f) {
				alerted = false;
			}
			if(alerted && PosInScene > 0.3f && Time.time - lastAttackTime > attackReadyTime) {
				// firstAttack is cleared here, so only the first cast of each enable uses the
				// shorter delay.
				firstAttack = false;
				lastAttackTime = Time.time;
				Hit();
			}
		}
	}
}
