using UnityEngine;

/// <summary>
/// Extended enemy class
/// </summary>
public class DrummerEnemy : Enemy 
{
	/// <summary>
	/// The players for drum sounds.
	/// </summary>
	public AudioSource[] drumPlayers;

	/// <summary>
	/// Drum sound clips.
	/// </summary>
	public AudioClip[] drumClips;

	/// <summary>
	/// Defines the current animation
	/// </summary>
	private DrummerEnemyAnimations		currentAnimation;
	
	/// <summary>
	/// The is under ground. This indicates that it is unrechable for heroes.
	/// </summary>
	private Vector3						underDirtPosition;

	/// <summary>
	/// The time in this animation. After this time passed, drummer act differently.
	/// </summary>
	private float						silentTime = 0f;

	/// <summary>
	/// The default rotation of this gameobject.
	/// </summary>
	private Quaternion					defaultRotation;

	/// <summary>
	/// The cow enemy this guy is riding on.
	/// </summary>
	private CowEnemy					ride;

	/// <summary>
	/// True if ready to jump down.
	/// </summary>
	private bool						readyToBounceOnGround = false;

	/// <summary>
	/// True if hitted.
	/// </summary>
	private bool						hit = false;

	/// <summary>
	/// The drum sound time.
	/// </summary>
	private float						drumSoundTime = 0;

	/// <summary>
	/// Index of the drum.
	/// </summary>
	private int							drumIndex = 0;

	/// <summary>
	/// Gets a value indicating whether this <see cref="DrummerEnemy"/> is invincinle.
	/// </summary>
	/// <value><c>true</c> if is invincinle; otherwise, <c>false</c>.</value>
	public override bool IsInvincinle
	{
		get
		{
			return false;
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
	/// Call when this started
	/// </summary>
	protected void Start()
	{
		base.Start ();
		defaultRotation = myTransform.rotation;
	}
	
	/// <summary>
	/// Gameobject activated
	/// </summary>
	protected override void OnEnable() 
	{
		if (EnemyController.Instance == null || !IsAlive)
		{
			return;
		}

		// Each drummer claims a cow from the controller; with no cow free the drummer deactivates
		// itself at once.
		ride = EnemyController.Instance.SendCowEnemy(behavior);

		if (ride == null)
		{
			Debug.Log ("asd");
			Deactivate ();
		}
		else
		{
			ride.ItIsRide(this);
			// Jump on riding enemy
			
			Timer.Instance.Wait(0.1f,JumpOnRide);
			
			Do(DrummerEnemyAnimations.Idle);
			
			NonMoving = true;
		}
	}
	
	/// <summary>
	/// Jumps on the riding enemy
	/// </summary>
	private void JumpOnRide()
	{
		myTransform.parent = ride.backTransform;
		// This offset places the drummer on the cow's back; it is in the back transform's local
		// space, so its size depends on that transform's scale.
		myTransform.localPosition = new Vector3(-1.5f, 22f, 0.5f);
		// After reparenting, the world rotation is set back to the one captured in Start, so the
		// cow's pose does not tilt the drummer.
		myTransform.rotation = defaultRotation;
	}
	
	/// <summary>
	/// Happens when the health of active healthbar decrements.
	/// </summary>
	protected override void HealthDecreased ()
	{
	}
	
	/// <summary>
	/// The specified anim.
	/// </summary>
	/// <param name="anim">Animation identifier.</param>
	protected void Do(DrummerEnemyAnimations anim)
	{
		// Only a kill can interrupt a playing animation, so a drummer that is shot can still die
		// during the reaction.
		if (animationPlaying && anim != DrummerEnemyAnimations.GotKilled)
		{
			return;
		}

		currentAnimation = anim;
		string name = anim.ToString().ToLower();

		
		float duration = PlayAnimation(name, 1);

		switch (anim)
		{
			
		case DrummerEnemyAnimations.Idle:
			break;
			
		case DrummerEnemyAnimations.Drumming:
			EnemyController.Instance.DrummingStarted();
			break;
			
		case DrummerEnemyAnimations.GotHeavyShot:
			EnemyController.Instance.DrummingStopped();
			animationPlaying = true;
			AnimationWillFinishIn(duration);
			break;

		case DrummerEnemyAnimations.GotKilled:
			EnemyController.Instance.DrummingStopped();
			// A kill frees the cow first, then unparents the drummer and lets it move so it falls
			// away on its own.
			ride.RiderIsGone();
			animationPlaying = true;
			myTransform.parent = null;
			SetProgress (0);
			IsAlive = false;
			NonMoving = false;
			break;
		}
	}
	
	/// <summary>
	/// When the animation ends, call this function
	/// </summary>
	protected override void CurrentAnimationFinished()
	{
		// Cleared first, so the Idle request below is not blocked by the finished animation.
		animationPlaying = false;

		switch (currentAnimation)
		{
			
		case DrummerEnemyAnimations.Idle:
			break;
			
		case DrummerEnemyAnimations.Drumming:
			break;
			
		case DrummerEnemyAnimations.GotHeavyShot:
			Do(DrummerEnemyAnimations.Idle);
			break;
		}
	}
	
	#region Player Functions
	/// <summary>
	/// The drummer doesn't move on its own.
	/// </summary>
	protected override void ReachedToDestitnationAutoPilot()
	{

	}
	
	/// <summary>
	/// The drummer can't attack.
	/// </summary>
	public override void Hit()
	{
		if (!IsAlive || IsHarmless)
		{
			return;
		}

		base.Hit();
	}
	
	/// <summary>
	/// Gots the heavy shot.
	/// </summary>
	public override void GotHeavyShot()
	{
		Do (DrummerEnemyAnimations.GotHeavyShot);
	}
	
	/// <summary>
	/// The enemy runs
	/// </summary>
	public override void Run ()
	{
		Do (DrummerEnemyAnimations.Idle);
	}
	
	/// <summary>
	/// Die this instance
	/// </summary>
	public override void Die()
	{
		Do (DrummerEnemyAnimations.GotKilled);
	}
	
	/// <summary>
	/// Got killed by a tnt.
	/// </summary>
	/// <param name="tntPosition">TNT position</param>
	public override void GotKilledByTNT (Vector3 tntPosition)
	{
		// The controller is told drumming stopped (damage factor back to 1, bubbles off), since a
		// TNT kill does not go through the GotKilled branch.
		EnemyController.Instance.DrummingStopped();
		ride.RiderIsGone();
		IsAlive = false;
		myTransform.parent = null;
		NonMoving = false;
		// Negative progress carries the falling drummer out of the scene; once below -1,
		// UpdateEnemy unparents it as a fallback.
		SetProgress (-1f);
	}
	
	/// <summary>
	/// Sets the progress animation speed.
	/// </summary>
	/// <param name="k">The speed factor.</param>
	protected override void SetProgressAnimationSpeed (float k)
	{
	}

	#endregion

	/// <summary>
	/// Updates the enemy.
	/// </summary>
	protected override void UpdateEnemy()
	{
		// UnRide
		if (!IsAlive && PosInScene < -1f && myTransform.parent != null)
		{
			myTransform.parent = null;
		}

		// Animation idle
		if (currentAnimation == DrummerEnemyAnimations.Idle && posInScene > 0f)
		{
			// Idle time only counts while the drummer is on screen; after 3 seconds it starts
			// drumming, which is reported to the controller.
			silentTime += Time.deltaTime;

			if (silentTime >= 3f)
			{
				silentTime = 0f;
				Do(DrummerEnemyAnimations.Drumming);
			}
		}

		// Drumming sounds
		if (currentAnimation == DrummerEnemyAnimations.Drumming)
		{
			drumSoundTime += Time.deltaTime;

			// Every 0.25 seconds the sound alternates between drum 0 and 1, so both arrays need at
			// least two entries.
			if (drumSoundTime >= 0.25f)
			{
				drumSoundTime = 0f;
				drumIndex++;

				if (drumIndex >= 2)
				{
					drumIndex = 0;
				}

				drumPlayers[drumIndex].clip = drumClips[drumIndex];
				drumPlayers[drumIndex].Play();
			}
		}
	}
}
