using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Enemy behavior will be scripted here.
/// </summary>
public abstract class Enemy : MonoBehaviour
{
	public Animation[] animations;
	public GameObject myGameObject;
	public Transform myTransform;
	public Transform headTransform;
	public Armor armor;
	public BoxCollider2D myCollider;
	public EnemyType type;
	public Transform weistPosition;
	public float damageAmount;
	public bool NonMoving;
	public float attackSignScale=0.7f;
	public AudioSource player;
	public AudioClip[] entranceClips;
	public AudioClip[] deatchClips;
	public AudioClip[] attackClips;
	public AudioClip[] maskBreakClips;
	public Enemy enemyToCopy;

	[HideInInspector]
	public bool isForTutorial;

	private int lineIndex;
	private int zLayer;
	protected bool animationPlaying;
	protected bool repeatLevel;
	protected int strategyLevel;
	private float progressK;
	private float originalProgressK;
	private float progressRelativeToCartSpeed;
	private float targetPos;
	private float jumpHeight;
	private float jumpDuration;
	private float beforeJumpY;
	private float jumpFlow;
	private float jumpYK;
	private float jumpTime;
	private int currentHelath;
	private bool jumping;
	protected float speed=1;
	protected bool alerted;
	private AnimationCurve currentCurve;
	protected float reachPos;
	private enemyReachedSpecificPoint reachMethod;
	private bool reachSingleUse;
	private int animationFinishRequests;
	protected float posInScene;
	private bool isAlive;
	protected DestinationTime[] behavior;
	private float defaultProgress;
	private float progressDiffrence;
	private float targetProgress;
	private float progressDuration;
	protected float lastAttackTime;
	private Transform jumpTransform;
	protected bool alreadyDead;
	private bool isHitting;
	protected event Timer.timerDelegate OnJumpFinished;
	private AttackSign currentAttackSign;
	protected float alertTime;
	private bool isForShow;

	#region abstract methods

	protected abstract void ReachedToDestitnationAutoPilot();

	protected abstract void CurrentAnimationFinished ();

	protected abstract void SetProgressAnimationSpeed (float k);

	/// <summary>
	/// A running clip keeps step with the progress speed k; a stop (k &lt;= 0) leaves it as it is.
	/// </summary>
	protected void SetClipSpeed(string clip, float k)
	{
		if (k <= 0)
		{
			return;
		}
		for (int i = 0; i < animations.Length; i++)
		{
			animations[i][clip].speed = k;
		}
	}

	protected abstract void UpdateEnemy ();

	/// <summary>
	/// Tells to the enemy run or continue running.
	/// </summary>
	public abstract void Run ();

	/// <summary>
	/// When enemy is damaged by his armor damageType=ArmorBreak.
	/// Handle different enemies armor break animations here.
	/// </summary>
	public abstract void GotHeavyShot ();

	/// <summary>
	/// When enemy is damaged by his armor damageType=KnockOut.
	/// Handle different enemies knockOut animations here.
	/// </summary>
	public abstract void Die();

	public abstract void GotKilledByTNT(Vector3 tntPosition);

	public abstract bool IsBoss{get;}
	#endregion

	#region custom inspector stuff
	[ContextMenu("Copy Enemy")]
	public void CopyEnemy()
	{
		animations=enemyToCopy.animations;
		myGameObject=enemyToCopy.myGameObject;
		myTransform=enemyToCopy.myTransform;
		headTransform=enemyToCopy.headTransform;
		armor=enemyToCopy.armor;
		type=enemyToCopy.type;
		weistPosition=enemyToCopy.weistPosition;
		damageAmount=enemyToCopy.damageAmount;
		NonMoving=enemyToCopy.NonMoving;
		attackSignScale=enemyToCopy.attackSignScale;
		Debug.Log("Copying Enemy done");
	}
	/// <summary>
	/// Replaces the 3D box collider with a 2D one.
	/// </summary>
	[ContextMenu("replace collider")]
	public void ReplaceCollider()
	{
		var colliderObject=myCollider.gameObject;
		var boxCollider=colliderObject.GetComponent<Collider>() as BoxCollider;
		Vector3 size=boxCollider.size;
		Vector3 center=boxCollider.center;
		 DestroyImmediate(boxCollider);
		var boxCollider2D=colliderObject.AddComponent<BoxCollider2D>();
		boxCollider2D.size=new Vector2(size.x,size.y);
		boxCollider2D.offset=new Vector2(center.x,center.y);
		boxCollider2D.isTrigger=true;
		myCollider=boxCollider2D;
	}

	#endregion

	#region fields
	/// <summary>
	/// Gets the Z layer index of this enemy.
	/// </summary>
	/// <value>
	/// The Z layer.
	/// </value>
	public int ZLayer{ get { return zLayer; } }
	/// <summary>
	/// Gets the index of the line.
	/// </summary>
	/// <value>
	/// The index of the line.
	/// </value>
	public int LineIndex{ get { return lineIndex; } }
	/// <summary>
	/// Gets the enemy head transform.
	/// </summary>
	/// <value>
	/// The enemy head transform.
	/// </value>
	public virtual Transform EnemyHeadTransform { get { return headTransform; } }

	/// <summary>
	/// Gets a value indicating whether this <see cref="Enemy"/> is invincinle.
	/// </summary>
	/// <value>
	/// <c>true</c> if is invincinle; otherwise, <c>false</c>.
	/// </value>
	public virtual bool IsInvincinle { get { return false; } }

	/// <summary>
	/// Gets the before y value.
	/// </summary>
	/// <value>
	/// The before jump y value.
	/// </value>
	public float BeforeJumpY { get { return beforeJumpY; } }
	#endregion

	#region custom tell
	/// <summary>
	/// Enemy tells to the behavior script reached reach pos.
	/// </summary>
	public void TellWhenYouReached(float posInScene,enemyReachedSpecificPoint reachMethod,bool singleUse = true)
	{
		reachPos=posInScene;
		this.reachMethod=reachMethod;
		reachSingleUse=singleUse;
	}
	/// <summary>
	/// Tells when will this animation finish.It helps classes to know when to change animation.
	/// </summary>
	/// <param name='time'>
	/// animationFinishTime.
	/// </param>
	protected void AnimationWillFinishIn(float time)
	{
		// Counts outstanding requests so CurrentAnimationFinished only fires after the last
		// pending timer ends; earlier timers only decrement.
		animationFinishRequests++;
		Timer.Instance.Wait(time,AnimationFinishRequestChecker,true);
	}
	/// <summary>
	/// Determines if particular animation finish request is not longer valid.
	/// </summary>
	private void AnimationFinishRequestChecker()
	{
		animationFinishRequests--;
		if(animationFinishRequests<=0)
		{
			// A hit ends with its animation, and the controller is told before the subclass picks
			// its next animation.
			if(isHitting)
			{
				EnemyController.Instance.EnemyHitDone(this);
				isHitting=false;
			}
			//here you should call if there are no other animation requests. 
			CurrentAnimationFinished();
		}
	}
	#endregion

	#region jumping
	/// <summary>
	/// Gets the progress k.
	/// </summary>
	/// <value>
	/// The progress k.
	/// </value>
	protected float ProgressK{get{return progressK;} set{progressK=value;}}
	/// <summary>
	/// Gets the speed k.
	/// </summary>
	/// <value>
	/// The speed k.
	/// </value>
	protected float JumpYK{get{return jumpYK;}set{jumpYK=value;}}
	/// <summary>
	/// true iff enemy is currently jumping.
	/// </summary>
	/// <value><c>true</c> if jumping; otherwise, <c>false</c>.</value>
	protected bool Jumping {get{return jumping;}}
	/// <summary>
	/// Gets the jump flow in range [0,1];
	/// </summary>
	/// <value>The jump flow.</value>
	protected float JumpFlow{get{return jumpFlow;}}
	/// <summary>
	/// Gets the position in scene in range [0,1].
	/// </summary>
	/// <value>The position in scene.</value>
	public float PosInScene{get{return posInScene;}}

	/// <summary>
	/// Calculates the pos based on x position.
	/// </summary>
	/// <returns>The pos.</returns>
	public float CalculatePos()
	{
		return (myTransform.position.x-CameraMover.Instance.FirstEnemyAreaX)/CameraMover.Instance.EnemyAreaLength;
	}
	#endregion

	/// <summary>
	/// true iff enemy active hierarchy
	/// </summary>
	public bool IsActive{get{return myGameObject.activeInHierarchy;}}
	/// <summary>
	/// true iff enemy alive
	/// </summary>
	public bool IsAlive{get {return isAlive;} protected set{
			// Enemies shown for display never get a collider, so they can't be touched or hit.
			isAlive=value;
			if(isForShow)
				myCollider.enabled=false;
			else
				myCollider.enabled=isAlive;
			// Setting false on an already dead enemy does nothing, because EnemyIsDead checks
			// alreadyDead.
			if(!isAlive)
				EnemyIsDead();
		}}

	#region secnarios
	public void SetDestinationsForTutorial(params DestinationTime[] destinations)
	{
		isForTutorial=true;
		SetBehavior(destinations);
	}
	/// <summary>
	/// Sets the behavior.
	/// </summary>
	/// <param name="destinations">Destinations.</param>
	public void SetBehavior(params DestinationTime[] destinations)
	{
		behavior=destinations;
		strategyLevel=0;
	}
	#endregion
	protected void Start()
	{
		ProgressK=originalProgressK=progressRelativeToCartSpeed=1f;
		armor.OnArmorBreak+=Armor_OnBreak;
		GameplayController.Instance.touchAgent.RegisterColliderHandler(myCollider,EnemyTouched);
		// Marked dead up front so the Deactivate below doesn't report a death to EnemyController.
		alreadyDead=true;
		alerted=false;
		StartCoroutine(DeactivateAfter(0.1f));
	}

		/// <summary>
		/// waitTime is ignored; the wait is always 0.1 seconds.
		/// </summary>
		IEnumerator DeactivateAfter (float waitTime)
		{
				yield return new WaitForSeconds(0.1f);
				// Reads the cart speed once; Update relies on this speed afterwards.
				speed=Cart.Instance.CurrentSpeed;
				Deactivate();
		}
	void EnemyTouched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
	{
		if(e==TouchAgent.ColliderTouchEvent.Touched)
		{
			UIManager.Instance.EnemyTouched(this);
		}
	}
	/// <summary>
	/// Sets the progress relative to the cart.
	/// If the cart is moving with half speed.
	/// When the enemy updates will be speeded up k times depending cart speed.
	/// </summary>
	/// <param name="pr">progress.</param>
	public void SetProgressRelative(float pr)
	{
		progressRelativeToCartSpeed=pr;
		RefreshSpeed();
		SetProgressAnimationSpeed(originalProgressK);
	}
	/// <summary>
	/// Sets the progress.
	/// </summary>
	public void SetProgress(float p)
	{
		originalProgressK=p;
		RefreshSpeed();
		SetProgressAnimationSpeed(originalProgressK);
	}
	public void SetProgress(float targetProgress,float duration)
	{
		progressDuration=duration;
		defaultProgress=originalProgressK;
		progressDiffrence=targetProgress-defaultProgress;
	}
	/// <summary>
	/// refreshes the speed.
	/// </summary>
	public void RefreshSpeed()
	{
		// The effective rate is the product of the movement factor, the base rate and the cart
		// speed factor. For 1.1 × 1 × 0.5 it is 0.55.
		ProgressK=progressRelativeToCartSpeed*originalProgressK*Cart.Instance.SpeedK;
		GenerateText();
	}
	/// <summary>
	/// This method is being called when the cart stops for a while.
	/// Animations are resuming and enemy keeps runing
	/// </summary>
	public void CartSpeedBackToNormal()
	{
		repeatLevel=true;
		if(posInScene<0)
		{
			// Enemies still left of the area first walk back in to -0.1 over 1 second.
			GoToPos(-0.1f,1f);
		}
		else
		{
			ReachedToDestitnation();
		}
	}
	/// <summary>
	/// Gets a value indicating whether this <see cref="Enemy"/> is harmless.
	/// </summary>
	/// <value>
	/// <c>true</c> if is harmless; otherwise, <c>false</c>.
	/// </value>
	protected bool IsHarmless{get{return !CameraMover.Instance.CameraIsBack||isForShow;}}
	/// <summary>
	/// Camera movment finished.Will be called when camera resumed to last position or is switched to back.
	/// </summary>
	/// <param name="isBack">If set to <c>true</c> is back.</param>
	public void CameraMoved(bool isBack)
	{
	}
	/// <summary>
	/// Generates the text.
	/// </summary>
	private void GenerateText()
	{
	}
	/// <summary>
	/// Stay in the position so that it seems that enemy is not moving forward.
	/// </summary>
	/// <param name='targetPos'>
	/// Position.
	/// </param>
	protected void StayInPosition(float targetPos)
	{
		this.targetPos=targetPos;
		// Nudges toward targetPos at 10% faster or slower than the cart; Update stops it once it
		// passes.
		SetProgressRelative(posInScene<targetPos?1.1f:0.9f);
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	protected virtual void Update()
	{
		//behavior holds the strategy.it tells posInScene*(max enemy line length) and duration to reach that position
		float lastPosInScene=posInScene;
		posInScene=CalculatePos();

		// Negative reachPos turns the check off; Activate and single-use callbacks set it to -1.
		if(reachPos>0)
		{
			Debug.Log(transform.name+" want to reach "+reachPos);
			// Fires when the position crosses reachPos between two frames, in either direction, so
			// a fast move that skips over the point still triggers.
			if(lastPosInScene<posInScene)
			{
				if(lastPosInScene<=reachPos&&posInScene>=reachPos)
				{
					ReachedSpecificPoint();
				}
			}
			else
			{
				if(lastPosInScene>=reachPos&&posInScene<=reachPos)
				{
					ReachedSpecificPoint();
				}
			}
		}
			GenerateText();
		// Far off the left edge, the enemy is returned to the pool.
		if(posInScene<-3)
		{
			Deactivate();
		}
		if(!NonMoving)
		{
			// Only the part of ProgressK above 1 moves the enemy, so ProgressK 1 keeps it still
			// relative to the layer, above 1 moves it right and below 1 moves it left.
			float positionMoveK=(ProgressK-1)*Time.deltaTime;
			Vector3 vector=Vector3.right*speed*positionMoveK*BackgroundManager.Instance.groundLayer.layerAmount;
			myTransform.Translate(vector);
			if(!jumping)
			{
				// The arrival check follows the direction set by GoToPos: above 1 means heading
				// right, so passing targetPos counts as arrival; exactly 1 never arrives on its
				// own.
				if(progressRelativeToCartSpeed>1&&PosInScene>targetPos)
				{
					ReachedToDestitnation();
				}
				else if(this.progressRelativeToCartSpeed<1&&PosInScene<targetPos)
				{
					ReachedToDestitnation();
				}
			}
		}
		//now it is turn for jumping
		if(jumping)
		{
			// Rescaling is handled in ChangeJumpDuration, which keeps jumpFlow continuous when the
			// duration changes.
			jumpTime+=Time.deltaTime;
			jumpFlow=jumpTime/jumpDuration;
			if(jumpFlow>=1.0f)
			{
				// jumpFlow is clamped so the curve is evaluated at its end on the last frame,
				// after OnJumpFinished has fired.
				jumpFlow=1.0f;
				jumping=false;
				if(OnJumpFinished!=null)
				{
					OnJumpFinished();
				}
			}
			jumpYK=currentCurve.Evaluate(jumpFlow);
			float dy=jumpYK*jumpHeight;
			// The offset is added to the height captured when the jump began, not to the current
			// height, so curves that end at 0 land back on beforeJumpY.
			jumpTransform.localPosition=new Vector3(jumpTransform.localPosition.x,beforeJumpY+dy,jumpTransform.localPosition.z);
		}

		if(IsAlive)
		{
			UpdateEnemy();
		}
	}

	private void ReachedSpecificPoint()
	{
		if(reachMethod!=null)
		{
			reachMethod(this, reachPos);
		}
		if(reachSingleUse)
		{
			reachMethod=null;
			reachPos=-1;
		}
	}
	/// <summary>
	/// Reached to (progress times speed times camera speed relative to current pos) destitnation.
	/// </summary>
	protected void ReachedToDestitnation()
	{
		// repeatLevel steps back one level so the increment at the end repeats the current
		// destination instead of advancing.
		if(repeatLevel)
		{
			if(strategyLevel>0)
				strategyLevel--;
		}
		if(behavior==null)
		{
			ReachedToDestitnationAutoPilot();
		}
		else if(strategyLevel<behavior.Length)
		{
			GoToPos(behavior[strategyLevel].posInScene,behavior[strategyLevel].duration);
		}
		else if(type==EnemyType.Carrier)
		{
			// Pushing strategyLevel past behavior.Length keeps later calls on the autopilot branch.
			strategyLevel=10;
			ReachedToDestitnationAutoPilot();
		}
		else if(IsForShow)
		{
			Deactivate();
		}
		else
		{
			strategyLevel=100;
			ReachedToDestitnationAutoPilot();
		}
		repeatLevel=false;
		// Always runs, even on the autopilot branches, so strategyLevel names the next destination
		// to use.
		strategyLevel++;
	}
	/// <summary>
	/// Sets the position after moving in animation.
	/// </summary>
	protected void SetPositionAfterMovingInAnimation()
	{
		repeatLevel=true;
		ReachedToDestitnation();
	}

	/// <summary>
	/// Jump in a specific way.Call JumpFinished() event when jumping is finished.
	/// Jump sets jumping to true and calculates things when jump every frame.
	/// </summary>
	/// <param name='duration'>
	/// Duration.
	/// </param>
	/// <param name='jumpHeight'>
	/// Specifies  how high will be enemy jump.
	/// </param>
	protected void Jump(Transform jumpTransform,AnimationCurve curve,float jumpHeight,float duration)
	{
		jumpTime=0;
		this.jumpTransform=jumpTransform;
		currentCurve=curve;
		this.jumpHeight=jumpHeight;
		beforeJumpY=jumpTransform.localPosition.y;
		jumpDuration=duration;
		jumping=true;
	}
	/// <summary>
	/// Changes the jump duration.
	/// if enemy is not jumping then hop duration will be changed.
	/// </summary>
	/// <param name='duration'>
	/// Duration.
	/// </param>
	protected void ChangeJumpDuration(float duration)
	{
		if(Jumping)
		{
			// Keeps the same fraction of the jump done: at flow 0.5, a new duration of 2 sets
			// jumpTime to 1.
			jumpTime=jumpFlow*duration;
			jumpDuration=duration;
		}
		else
			jumpDuration=duration;
	}
	/// <summary>
	/// enemy is damaged
	/// </summary>
	public virtual void Damage(int damageAmount)
	{
		if(!IsAlive)
			return;
		armor.Damage(damageAmount);
		HealthDecreased();
	}
	/// <summary>
	/// Tells the behavior.
	/// </summary>
	[ContextMenu("tell behavior")]
	public void tellbehavior()
	{
		Debug.Log("behavior="+(behavior==null?"null":"has"));
	}
	/// <summary>
	/// Called when enemy is being deactivated.
	/// </summary>
	protected virtual void Deactivating(){}
	/// <summary>
	/// Deactivate enemy completely.
	/// Remove entire enemy from the scene tree.
	/// </summary>
	public void Deactivate()
	{
		Deactivating();
		EnemyController.Instance.EnemyDeactivated(this);
		// Comes after the controller is notified and before the object is switched off; behavior is
		// cleared so the next Activate starts without a scripted path.
		IsAlive=false;
		isForTutorial=false;
		behavior=null;
		myGameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Armors the damage result.
	/// </summary>
	/// <param name="type">Type.</param>
	private void Armor_OnBreak(DamageType type)
	{
		switch(type)
		{
		case DamageType.Hit:
			GotShot();
			break;
		case DamageType.ArmorBreak:
			GotHeavyShot();
			break;
		case DamageType.KnockOut:
			Die();
			break;
		}
	}
	/// <summary>
	/// Enemies the is dead.
	/// </summary>
	protected void EnemyIsDead()
	{
		if(!alreadyDead)
		{
			EnemyController.Instance.EnemyDead(this);
			alreadyDead=true;
		}
	}
	/// <summary>
	/// Called when health decreased.
	/// </summary>
	protected virtual void HealthDecreased(){}
	/// <summary>
	/// Called when enemy got shot.
	/// </summary>
	public virtual void GotShot()
	{}
	/// <summary>
	/// Called when object enable in heriarchy
	/// </summary>
	protected virtual void OnEnable()
	{
	}
	/// <summary>
	/// Hit enemy animation or strategy
	/// </summary>
	public virtual void Hit()
	{
		alerted=false;
		isHitting=true;
	}
	public virtual void Hit(Hero hero,float thisHitDamageAmount)
	{
		alerted=false;
		isHitting=true;
	}

	public void ShowAttackSign()
	{
		alertTime=Time.time;
		alerted=true;
	currentAttackSign=UIManager.Instance.ActivateAttackSign(this, attackSignScale);
	}
	public void ShowAttackSignForTutorial()
	{
		alerted=true;
		currentAttackSign=UIManager.Instance.ActivateAttackSign(this,attackSignScale);
		currentAttackSign.DonotAutomaticallyDeactivate();
	}
	public void DeactivateAttackSign()
	{
		alerted=false;
		if(currentAttackSign!=null)
			currentAttackSign.Deactivate();
	}

	protected virtual float PlayAnimation(string animationName, float speed)
	{
		for(int i=0;i<animations.Length;i++)
		{
			try{
			animations[i][animationName].speed=speed;
			}catch(Exception){
			Debug.Log(animations[i].name+"of "+name+" doesn't have animation "+animationName);
			}
			animations[i].Play(animationName);
		}
		// The returned length is the clip length scaled by the playback speed: a 2 second clip at
		// speed 2 returns 1. The speed must not be 0.
		if(speed==1.0f)
		return animations[0][animationName].length;
		return animations[0][animationName].length*(1.0f/speed);
	}

	public bool IsForShow
	{
		get
		{
			return isForShow;
		}
	}
	private bool isGoingToScreenFast;

	public bool IsGoingToScreenFast {
		get {
			return isGoingToScreenFast;
		}
	}
	public void Activate(){
		Activate(false);
	}
	/// <summary>
	/// Activate this enemy to be ready for random run.
	/// </summary>
	public void Activate(bool forShow)
	{
		isGoingToScreenFast=false;
		isForShow=forShow;
		enabled=true;
		animationPlaying=false;
		IsAlive=true;
		EnemyController.Instance.EnemyActivated(this);
		reachPos=-1;
		alerted=false;
		lastAttackTime=Time.time;
		// Resets the flags before ActivateOutOfScene, since ReachedToDestitnation there may start
		// moving right away.
		alreadyDead=jumping=false;
		armor.Activate(-1);
			ActivateOutOfScene();
	}

	/// <summary>
	/// activates the on out of scene.
	/// </summary>
	protected void ActivateOutOfScene()
	{
		Vector3 position;
		switch(type)
		{
		case EnemyType.Armadillo:
		{
			position=EnemySettings.Instance.GetPositionForArmadillo();
			break;
		}
		case EnemyType.ScubaDiver:
		{
			position=EnemySettings.Instance.GetPositionForScubadiver();
			break;
		}
		case EnemyType.Wizard:
		{
			position=EnemySettings.Instance.GetPositionForLineOnAirRandom(true,out lineIndex,out zLayer);
			break;
		}
		case EnemyType.FlyingWizard2:
		{
			position=EnemySettings.Instance.GetPositionForLineOnAirRandom(true,out lineIndex,out zLayer);
			break;
		}
		case EnemyType.Bird:
		{
			position=EnemySettings.Instance.GetPositionForLineOnAirRandom(false,out lineIndex,out zLayer);
			break;
		}
		default:
		{
			if(!isForShow)
				position=EnemySettings.Instance .GetPositionOnGroundRandom(out lineIndex,out zLayer);
			else
			{
				lineIndex=100;
				zLayer=0;
				position=EnemySettings.Instance.GetPositionForShow();
			}
			break;
		}
		case EnemyType.CaneBoss:
		{
			position=EnemySettings.Instance.GetPositionOnGroundIndex(0,out zLayer);
			break;
		}
		case EnemyType.BigBoss:
		case EnemyType.PiggyBoss:
		case EnemyType.RhinoBoss:
		{
			position=EnemySettings.Instance.GetPositionOnGroundIndex(1,out zLayer);
			break;
		}
		}
		// Every type spawns at the same x, 200 units left of where enemies appear; only y and the
		// lane come from the type.
		position.x=CameraMover.Instance.AppearingEnemyX-200;
		if(isForShow)
		{
			myTransform.localScale=new Vector3(5,5,5);
			CameraMover.Instance.Refresh();
			// Display enemies are scaled ×5 and placed so their waist sits at the bottom edge of
			// the camera.
			position.y=CameraMover.Instance.cameraBounds.yMin-weistPosition.localPosition.y*myTransform.localScale.y;
			myTransform.position=position;
		}
		else
		{
			myTransform.localScale=new Vector3(1,1,1);
			myTransform.position=position;
		}
		SetProgress(1f);

		strategyLevel=0;
		if(isForShow)
SetDestinationsForTutorial(new DestinationTime(0,0.2f),new DestinationTime(3f,1f));

// The position is set before this call, because GoToPos reads the new x through CalculatePos.
ReachedToDestitnation();

		IsAlive=true;
		myGameObject.SetActiveRecursively(true);
		PlayRandom (entranceClips, 1.0f);
	}

	protected void PlayLoopRandom(AudioClip[] clips, float wait = 0){
		
		if (clips != null && clips.Length > 0 && player != null) {
			StartCoroutine(_PlayLoopRandom(clips, wait));
		}
	}
	
	private IEnumerator _PlayLoopRandom(AudioClip[] clips, float wait)
	{
		if(wait > 0)
		{
			yield return new WaitForSeconds(wait);
		}
		player.loop = true;
		// Random.Range with integers excludes its upper bound, so every index is valid.
		player.clip = clips[UnityEngine.Random.Range(0, clips.Length)];
		player.Play();
	}
	
	protected void PlayLoop(AudioClip clip, AudioSource player=null, float wait = 0){
		if (player == null) {
			player = this.player;
		}
		if (clip != null && player != null) {
			StartCoroutine(_PlayLoop(clip, player, wait));
		}
	}

	protected void StopLoop(AudioSource player = null) {
		if(player==null)
		{
			player=this.player;
		}
		if(player!=null)
		{
			player.Stop();
		}
	}
	
	private IEnumerator _PlayLoop(AudioClip clip, AudioSource player, float wait)
	{
		if(wait > 0)
		{
			yield return new WaitForSeconds(wait);
		}
		player.loop = true;
		player.clip = clip;
		player.Play();
	}

	protected void PlayRandom(AudioClip[] clips, float wait = 0){

		if (clips != null && clips.Length > 0 && player != null) {
			StartCoroutine(_PlayRandom(clips, wait));
		}
	}

	private IEnumerator _PlayRandom(AudioClip[] clips, float wait)
	{
		if(wait > 0)
		{
			yield return new WaitForSeconds(wait);
		}

		player.loop = false;
		player.clip = clips[UnityEngine.Random.Range(0, clips.Length)];
		player.Play();
	}
	protected void Play(AudioClip clip, float wait = 0){
		if (clip != null && player != null) {
			StartCoroutine(_Play(clip, wait));
		}
	}
	
	private IEnumerator _Play(AudioClip clip, float wait)
	{
		if(wait > 0)
		{
			yield return new WaitForSeconds(wait);
		}
		player.loop = false;
		player.clip = clip;
		player.Play();
	}

	/// <summary>
	/// Go to specified pos after calling strategy ReachedToDestitnation.
	/// </summary>
	/// <param name="pos">Pos.</param>
	/// <param name="duration">Duration.</param>
	public void GoToPos(float pos,float duration)
	{
		targetPos=pos;
		posInScene=CalculatePos();
		if(repeatLevel)
		{
			if(targetPos>posInScene)
				SetProgressRelative(1.1f);
			else
				SetProgressRelative(0.9f);
		}
		else
		{
		float dist=Mathf.Abs(targetPos-PosInScene)*CameraMover.Instance.EnemyAreaLength;
		// Converts the distance into a progress multiplier relative to the cart: 1 means keeping
		// pace, above 1 moves right, below 1 moves left. With speed 2, duration 1 and a distance
		// of 0.5 over a length of 400 (dist 200), progressRelative is 100 before the offset.
		float progressRelative=dist/(speed*duration);
		if(targetPos<PosInScene)
		{
			// Moving left maps the rate to 1 minus it, so the result is below 1 and Update
			// translates by a negative amount.
			progressRelative=-(progressRelative-1);
		}
		else
		{
// Moving right adds 1, so the multiplier is above 1.
progressRelative++;
		}
		SetProgressRelative(progressRelative);
		}
	}
	/// <summary>
	/// Run in places. Sets the endpoint to the current position and moves along with the cart.
	/// </summary>
	public void RunInPlace()
	{
		targetPos=posInScene;
		SetProgressRelative(1f);
	}

	public void GoToScreenFast()
	{
		isGoingToScreenFast = true;
		// With repeatLevel false, GoToPos uses its duration-based rate rather than the fixed
		// 1.1/0.9. It is set back to true so the next arrival repeats this level.
		repeatLevel=false;
		GoToPos(-0.05f,0.5f);
		repeatLevel=true;
	}
	public delegate void enemyReachedSpecificPoint(Enemy enemy,float pos);
}
/// <summary>
/// Destination position and duration is placed here.
/// </summary>
public struct DestinationTime
{
	public float posInScene;
	public float duration;
	public DestinationTime(float posInScene,float duration)
	{
		this.posInScene=posInScene;
		this.duration=duration;
	}
}
