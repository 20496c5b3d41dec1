using UnityEngine;

/// <summary>
/// What the bosses share: their attack timing and level, the guards on attacks and heavy shots,
/// TNT that only knocks them back, and the steps their animations are built from. Each boss keeps
/// its own animations (Do) and attack.
/// </summary>
public abstract class BossEnemy : Enemy
{
	/// <summary>
	/// Seconds between two attacks of a level 0 boss; each level takes one off, down to
	/// minAttackInterval.
	/// </summary>
	public float attackInterval = 8;
	public float minAttackInterval = 4;

	protected float currentAttackInterval;

	public override bool IsBoss
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Called after Activate with the boss's number in its level: each level adds half of the armor
	/// again and attacks a second sooner.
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
		SetClipSpeed("run", k);
	}

	/// <summary>
	/// Strikes from the cart's back when the attack is due.
	/// </summary>
	protected override void UpdateEnemy()
	{
		if (!animationPlaying && AttackDue(0.9f))
		{
			Hit();
		}
	}

	/// <summary>
	/// Past signPos the sign comes up enemyAttackAlertTime before the attack, as with the other
	/// enemies; true once the sign is up and the interval has passed, which starts the next one.
	/// </summary>
	protected bool AttackDue(float signPos)
	{
		if (!alerted && PosInScene > signPos && Time.time - lastAttackTime > currentAttackInterval - GeneralSettings.Instance.enemyAttackAlertTime)
		{
			ShowAttackSign();
		}
		if (alerted && Time.time - lastAttackTime > currentAttackInterval)
		{
			lastAttackTime = Time.time;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Comes in to 0.3, then to pos in duration seconds, and keeps pace there.
	/// </summary>
	protected void ComeUpTo(float pos, float duration)
	{
		switch (strategyLevel)
		{
		case 0:
			GoToPos(0.3f, 2);
			break;

		case 1:
			GoToPos(pos, duration);
			break;

		default:
			if (Mathf.Abs(pos - posInScene) < 0.1f)
			{
				SetProgressRelative(1);
			}
			else
			{
				StayInPosition(pos);
			}
			break;
		}
	}

	public override void Hit()
	{
		if (IsHarmless || animationPlaying)
		{
			return;
		}
		base.Hit();
		Attack();
	}

	/// <summary>
	/// Starts the boss's own attack.
	/// </summary>
	protected abstract void Attack();

	public override void GotHeavyShot()
	{
		if (!IsAlive)
		{
			return;
		}
		Stagger();
	}

	/// <summary>
	/// Plays the boss's reaction to a heavy shot.
	/// </summary>
	protected abstract void Stagger();

	/// <summary>
	/// TNT does not kill a boss; it hits him like a heavy shot.
	/// </summary>
	public override void GotKilledByTNT(Vector3 tntPosition)
	{
		GotHeavyShot();
	}

	/// <summary>
	/// Plays the clip named after anim, at the progress speed when running; any new move takes
	/// the attack sign down. Returns the clip's duration.
	/// </summary>
	protected float Play(System.Enum anim, bool running)
	{
		DeactivateAttackSign();
		return PlayAnimation(anim.ToString().ToLower(), running ? ProgressK : 1);
	}

	/// <summary>
	/// An attack of the given duration; blow lands after the part landsAt of it.
	/// </summary>
	protected void Swing(float duration, float landsAt, Timer.timerDelegate blow)
	{
		PlayRandom(attackClips);
		animationPlaying = true;
		Timer.Instance.Wait(duration * landsAt, blow, true);
		AnimationWillFinishIn(duration);
	}

	/// <summary>
	/// Knocked back: he moves at the progress given while the reaction plays.
	/// </summary>
	protected void KnockBack(float duration, float progress)
	{
		PlayRandom(maskBreakClips);
		animationPlaying = true;
		SetProgress(progress);
		AnimationWillFinishIn(duration);
	}

	/// <summary>
	/// Runs back up with the cart after a knock-back.
	/// </summary>
	protected void CatchUp(float duration)
	{
		animationPlaying = true;
		SetProgress(1);
		AnimationWillFinishIn(duration);
	}

	/// <summary>
	/// The death: he stops and the cart leaves him behind.
	/// </summary>
	protected void Fall(float duration)
	{
		PlayRandom(deatchClips);
		animationPlaying = true;
		SetProgress(0);
		IsAlive = false;
		AnimationWillFinishIn(duration);
	}
}
