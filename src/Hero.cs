/*
 * Drives a playable shooter character as a small animation state machine. Requests go through Do,
 * which refuses an animation unless nothing is playing or the current animation's permission set
 * allows it, plays the clip on every Animation component, and schedules CurrentAnimationFinished
 * through Timer after the clip's length. When the last pending request ends, AnimationFinished
 * chains the next step, such as a reload after a full magazine, a new target search, a replayed
 * jam or a UI sign, and Update polls for a target while lookingForEnemy is set. The flags
 * isInjured, inCover, gunJammed and reloading block most actions and are set and cleared across
 * these methods. Touch events become taps, double taps and drops, while subclasses supply aiming,
 * return-to-default poses and the turbo coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Hero : MonoBehaviour
{
	/// <summary>
	/// Applied to every entry of allRenderers from the inspector context menu, so that array must
	/// be filled first.
	/// </summary>
	public Material testmaterial;
	[ContextMenu ("test outfit")]
	public void testoutfit(){
		_SetOutfitMaterial (testmaterial);
	}

	/// <summary>
	/// Every entry is stopped and restarted together in PlayAnimation, and the first entry's clip
	/// length sets the finish timing, so the array must not be empty and each entry needs every
	/// clip name.
	/// </summary>
	public Animation[] animations;
	/// <summary>
	/// Seconds between starting Fall and moving the hero under the cemetery transform.
	/// </summary>
	public float fallOffTime;

	public HealthBar healthBar;
	public BoxCollider2D myCollider;
	public Transform myTransform;
	public Transform healthbarPlaceHolder;
	public Gun gun;
	public Transform gunProxyTransform;
    public Heros heroName;
    /// <summary>
    /// When above zero and shootBullets is off, Shoot applies damage this many seconds after the
    /// shot instead of at once.
    /// </summary>
    public float shootExtraTimeToDamage;
    public bool shootBullets;
    public Renderer shieldEffectRenderer;
    public FadeTo shieldEffectFadeTo;
    public GameObject myGameObject;
     public HeroSFXManager sfxManager;
    /// <summary>
    /// Filled from the inspector or the collect renderers menu entry; outfit changes write each
    /// entry's sharedMaterial.
    /// </summary>
    public Renderer[] allRenderers;
	[ContextMenu ("collect renderers")]
	public void collectrendereres(){
		allRenderers = GetComponentsInChildren<Renderer> ();
	}

	public int level;

	/// <summary>
	/// Seconds between Aim and the Shoot call that AimAndShoot schedules.
	/// </summary>
	public float AimDuration;

	public float TurboPower;
	/// <summary>
	/// Speed factor passed to Do for Reload; 2 makes the clip take half its length.
	/// </summary>
	public float reloadSpeed;
	public float shootingSpeed;

	public float health;

    [Header("Sound")]
    public AudioSource player;
    public AudioClip[] damageClips;
    public AudioClip[] deathClips;
    public AudioClip[] fallClips;
    public AudioClip[] happyClips;
    public AudioClip[] rageClips;
    public AudioClip[] recoverClips;
    public AudioClip[] shootClips;
    public AudioClip[] getSelectedClips;
    public AudioClip[] getTargetClips;
    public AudioClip[] weapnJamClips;

	/// <summary>
	/// True from an accepted Do until the last pending finish; while set, only animations listed in
	/// allowedAnimations can start.
	/// </summary>
	protected bool animationPlaying;
	protected CharacterAnimations currentAnimation;

	private Enemy targetEnemy;

	/// <summary>
	/// Indexed by the integer value of CharacterAnimations and rebuilt by SetAllowedAnimations each
	/// time an animation starts.
	/// </summary>
	private BitwiseFlag allowedAnimations;
	private CharacterAnimations afterDefaultAction;
	/// <summary>
	/// Finished Shoot animations since the last reload; reaching gun.magazineCapacity triggers
	/// Reload and resets it to zero.
	/// </summary>
	private int shots;
	/// <summary>
	/// Accepted Do calls whose finish timers have not fired yet, so an interrupted animation only
	/// ends the playing state once every pending timer has fired.
	/// </summary>
	private int animationRequests;
	private bool isInjured;
	private bool inCover;
	private bool gunJammed;
	private bool lookingForEnemy;
	private bool touched;
	private bool lockedOnEnemy;
	/// <summary>
	/// Set by BackToDefaultStateImmediately and cleared by BackToDefaultState; while set,
	/// ItIsInDefaultState does not start a queued reload.
	/// </summary>
	private bool immediatelyReturn;
	/// <summary>
	/// Set when GetOutOfCover arrives during an animation, so the end of CoverIn leaves cover by
	/// itself.
	/// </summary>
	private bool automaticGetOutOfCover;
	/// <summary>
	/// Armed by _LookForEnemy after a Shoot or Reload; Update rolls one jam chance and clears it.
	/// </summary>
	private bool gunJamTest;
	private bool reloading;
	/// <summary>
	/// Read by ItIsInDefaultState; Reload sets it and _LookForEnemy clears it.
	/// </summary>
	private bool reloadAfterDefaultState;
	/// <summary>
	/// Time of the last Touched event; a release under 0.5 s later counts as a tap.
	/// </summary>
	private float touchTime;
	/// <summary>
	/// Time of the last single tap; it starts at zero, so the first tap can never count as a
	/// double.
	/// </summary>
	private float lastTapTime;
    private bool feltOff;
    private bool doubleTapAllowed;

    /// <summary>
    /// Lets Update scan all active enemies by itself; without it, only a locked enemy is shot.
    /// </summary>
    private bool _automaticallyLookForEnemy;

    /// <summary>
    /// Static, so voice lines for selection and targeting play at most once per 2 seconds across
    /// all heroes.
    /// </summary>
    private static float lastHeroSelectTime;
    private static float lastHeroTargetTime;

    /// <summary>
    /// True only while the current target passes IsEnemyShootable, not merely when one is assigned.
    /// </summary>
    public bool HasTargetEnemy
    {
        get
        {
            return IsEnemyShootable(targetEnemy);
        }
    }

	public bool LockedOnEnemy{
		get{
			return lockedOnEnemy;
		}
		private set {
			lockedOnEnemy = value;
		}
	}

    private bool shouldGunJam = true;

    /// <summary>
    /// PlayBangAnimation skips a null result; ShootBullet reads its transform directly.
    /// </summary>
    public virtual BangAnimation bangAnimation
    {
        get
        {
            return gun.bangAnimation;
        }
    }

    public bool IsActive
    {
        get
        {
            return myGameObject.activeInHierarchy;
        }
    }

    public bool IsInjured
    {
        get
        {
            return isInjured;
        }
    }

    public bool InCover
    {
        get
        {
            return inCover;
        }
    }

    /// <summary>
    /// Requires animationPlaying, because currentAnimation keeps its last value after the clip
    /// ends.
    /// </summary>
    public bool IsCurrentlyOnTurbo
    {
        get
        {
            return currentAnimation == CharacterAnimations.Turbo && animationPlaying;
        }
    }

    public bool IsGunJammed
    {
        get
        {
            return gunJammed;
        }
    }

    public bool IsReloading
    {
        get
        {
            return reloading;
        }
    }

    public float TurboPowerCombined
    {
        get
        {
            return TurboPower + gun.turboPower;
        }
    }

    public bool FeltOffCart
    {
        get
        {
            return feltOff;
        }
    }

    public bool DoubleTapAllowed
    {
        get
        {
            return doubleTapAllowed;
        }
        set
        {
            doubleTapAllowed = value;
        }
    }
    /// <summary>
    /// Scales gun.firePower before rounding in TakeDamage and ShootBullet, e.g. 10 × 1.3 gives 13
    /// damage.
    /// </summary>
    float damageMultiplyer = 1;
    public float DamageMultiplyer
    {
        get
        {
            return damageMultiplyer;
        }
        set
        {
            damageMultiplyer = value;
        }
    }

	/// <summary>
	/// Registers the touch handler and sets the shield fade to run once over half a second down to
	/// full transparency. allowedAnimations is only created here, so Do must not be called before
	/// Start.
	/// </summary>
	protected void Start ()
	{
        // With automatic shooting on, the hero starts scanning for targets from the first frame.
        if (GameplayController.Instance.DoesHeroShootAutomatically)
        {
            _automaticallyLookForEnemy = true;
            lookingForEnemy = true;
        }

        shouldGunJam = true;
        GameplayController.Instance.touchAgent.RegisterColliderHandler(myCollider, HeroTouched);

        shieldEffectRenderer.enabled = false;
        shieldEffectFadeTo.Duration = 0.5f;
        shieldEffectFadeTo.EaseMode = GalvelioEaseMode.CubicInOut;
        shieldEffectFadeTo.MaxPlayCount = 1;
        shieldEffectFadeTo.PingPongLoop = false;
        shieldEffectFadeTo.TargetAlpha = 0;
        shieldEffectFadeTo.OnActionEvent += shieldEffectFadeTo_OnActionEvent;

		allowedAnimations = new BitwiseFlag ();
	}

    public virtual void Initialize()
    {

    }
	
    /// <summary>
    /// Hides the shield once its fade ends, so the transparent mesh is not left drawn.
    /// </summary>
    void shieldEffectFadeTo_OnActionEvent(GalvelioActionCare act, GalvelioActionEvent e)
    {
        if(e == GalvelioActionEvent.OnEnded)
        {
            shieldEffectRenderer.enabled = false;
        }
    }

    /// <summary>
    /// Delegates to GunUnJam, which still checks the permission and that the gun is jammed.
    /// </summary>
    public void GunJamSignFinished()
    {
        GunUnJam();
    }

    public void SetGunJamEnability(bool enabled)
    {
        shouldGunJam = enabled;
    }

    /// <summary>
    /// A press followed by a release on this collider is a tap or a double tap. A release with no
    /// earlier press here, as when a drag from elsewhere ends on the hero, is treated as a drop.
    /// Releases are skipped while HeroController reports SomethingTouched.
    /// </summary>
    private void HeroTouched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
    {
        if(e == TouchAgent.ColliderTouchEvent.Entered)
        {
            UIManager.Instance.DragEnteredIntoHero(this);
        }

        if (e == TouchAgent.ColliderTouchEvent.Exited)
        {
            touched = false;
            UIManager.Instance.DragExitedFromHero(this);
        }
        if (e == TouchAgent.ColliderTouchEvent.Touched)
        {
            touchTime = Time.time;
            touched = true;
        }
        if (e == TouchAgent.ColliderTouchEvent.Detouched && !HeroController.Instance.SomethingTouched)
        {
            if (touched)
            {
                // Injured or jammed heroes ignore taps, and touched stays true in that case.
                if (IsInjured || IsGunJammed) return;
                HeroController.Instance.SomethingGetTouched();
                touched = false;
                // A press held 0.5 s or longer does nothing on release. Example: press at 3.0 and
                // release at 3.3 is a tap, and a second quick tap counts as a double when its
                // release comes less than DoubleTapTime after 3.3.
                if (Time.time - touchTime < 0.5f)
                {
                    if (lastTapTime > 0 && Time.time - lastTapTime < GeneralSettings.Instance.DoubleTapTime)
                    {
                        DoubleTap();
                    }
                    else
                    {
                        Tap();
                        // Only single taps update lastTapTime, so a third quick tap after a double
                        // tap is measured from the first tap.
                        lastTapTime = Time.time;
                    }
                }
            }
            else
            {
                HeroController.Instance.SomethingGetTouched();
                // The release ended on this hero without a press here, so the UI treats it as
                // something dragged onto the hero.
                UIManager.Instance.DragDroppedOnHero(this);
            }
        }
    }

    private void Tap()
    {
        // The voice line is rate-limited by the static timestamp, but the UI is told of every tap.
        if (Time.time - lastHeroSelectTime >= 2f)
        {
            lastHeroSelectTime = Time.time;
            PlayRandom(getSelectedClips);
        }
        UIManager.Instance.Herotapped(this);
    }

    private void DoubleTap()
    {
        if (doubleTapAllowed)
        {
            GameplayController.Instance.CurrentGameplay.HeroDoubleTapped(this, true);
            Deselect();
            // Turbo is tried only if the HUD turbo slot grants an item, and Turbo can still
            // refuse, e.g. while injured or in cover.
            if (HUD.Instance.turboSlot.RequestForItem())
                Turbo();
        }
    }

    public void Deselect()
    {
        UIManager.Instance.DeactivateSelectionSign(this);
    }

    /// <summary>
    /// Restarts the named clip on every Animation at the given speed and returns the wait taken
    /// from the first one: length / speed plus 0.1 s of slack, e.g. a 1.2 s clip at speed 2 gives
    /// 0.7 s.
    /// </summary>
    private float PlayAnimation(string animName, float speed)
    {
        for (int i = 0; i < animations.Length; i++)
        {
            animations[i].Stop();
            animations[i][animName].speed = speed;
            animations[i].Play(animName);
        }

        if (speed == 1)
            return (animations[0][animName].length + 0.1f);
        else
            return (animations[0][animName].length * (1 / speed) + 0.1f);
    }

    /// <summary>
    /// For a target the player picked: the lock makes Update return to this enemy, and aiming at
    /// its head starts now. An unshootable enemy sends the hero back to searching instead.
    /// </summary>
    public void LockOnEnemy(Enemy enemy)
    {
        if (IsEnemyShootable(enemy))
        {
            if (Time.time - lastHeroTargetTime >= 2f)
            {
                lastHeroTargetTime = Time.time;
                PlayRandom(getTargetClips);
            }
            LockedOnEnemy = true;
            lookingForEnemy = false;
            targetEnemy = enemy;
            // If AimAndShoot refuses because an animation is playing, the lock still stands and
            // Update shoots this enemy once a later finish turns searching back on.
            AimAndShoot(targetEnemy.EnemyHeadTransform.position);
       }
       else
           _LookForEnemy();
    }

    private void ShootAtEnemy(Enemy enemy)
    {
        // Out of range sends the hero back to searching with no jam roll pending; in range it aims
        // at the head.
        if (!IsEnemyInRange(enemy,gun.fireRange))
        {
            _LookForEnemy();
            gunJamTest = false;
        }
        else
        {
            targetEnemy = enemy;
            AimAndShoot(targetEnemy.EnemyHeadTransform.position);
        }
    }

	protected void Do(CharacterAnimations anim)
	{
		Do (anim, 1f);
	}

	protected void Do(CharacterAnimations anim, float speed)
	{
        // While one animation plays, only those its SetAllowedAnimations case listed may interrupt
        // it; with nothing playing, any request goes through.
        if (animationPlaying && !GetPermisionFor(anim))
        {
            Debug.Log("request to [" + anim + "] while doing [" + currentAnimation + "] denied");
            return;
        }
		// Each accepted call adds one pending finish, and the Timer callback below removes it.
		animationRequests++;

        BeforeDo(anim);

		currentAnimation = anim;
		
		// Clip names must be the enum name in lower case, e.g. CoverIn plays "coverin".
		string animName = anim.ToString ().ToLower ();
		animationPlaying = true;
		float duration = PlayAnimation (animName, speed);
		Timer.Instance.Wait (duration, CurrentAnimationFinished, true);
		// Permissions now follow the animation just started and replace those of the one it
		// interrupted.
		SetAllowedAnimations (anim);
        // Turbo also starts the shared turbo effect and the subclass coroutine, which gets the
        // same duration as the finish timer.
        if (anim == CharacterAnimations.Turbo)
        {
            GameplayController.Instance.turboEffect.Activate(this);
            StartCoroutine(TurboAnimationHelper(duration));
        }
	}

    protected abstract IEnumerator TurboAnimationHelper(float turboAnimationDuration);

	/// <summary>
	/// Fall and Turbo leave every bit cleared, so nothing can interrupt them. Hit allows another
	/// Hit, and CoverIn allows only CoverOut.
	/// </summary>
	private void SetAllowedAnimations(CharacterAnimations anim)
	{
		allowedAnimations.ResetAll ();
		switch (anim)
		{
		case CharacterAnimations.Shoot:
            SetPermisionFor(CharacterAnimations.CoverIn, CharacterAnimations.Injured, CharacterAnimations.Hit, CharacterAnimations.Turbo);
			break;

		case CharacterAnimations.Reload:
            SetPermisionFor(CharacterAnimations.CoverIn, CharacterAnimations.Injured, CharacterAnimations.Hit, CharacterAnimations.Turbo);
			break;

		case CharacterAnimations.CoverIn:
            SetPermisionFor(CharacterAnimations.CoverOut);
			break;

		case CharacterAnimations.CoverOut:
            SetPermisionFor(CharacterAnimations.CoverIn, CharacterAnimations.Turbo);
			break;

		case CharacterAnimations.Injured:
            SetPermisionFor(CharacterAnimations.Revive, CharacterAnimations.Turbo);
			break;

		case CharacterAnimations.Revive:
            SetPermisionFor(CharacterAnimations.CoverIn, CharacterAnimations.Turbo);
			break;

		case CharacterAnimations.Hit:
            SetPermisionFor(CharacterAnimations.CoverIn, CharacterAnimations.Injured, CharacterAnimations.Turbo,CharacterAnimations.Hit);
			break;

		case CharacterAnimations.Fall:
			break;

		case CharacterAnimations.GunJam:
            SetPermisionFor(CharacterAnimations.CoverIn, CharacterAnimations.Injured, CharacterAnimations.Hit);
			break;

		case CharacterAnimations.Idle:
			SetPermisionFor(CharacterAnimations.GunUnJam,CharacterAnimations.CoverIn,CharacterAnimations.Injured,CharacterAnimations.Hit);
			break;

		case CharacterAnimations.GunUnJam:
			SetPermisionFor(CharacterAnimations.CoverIn,CharacterAnimations.Injured,CharacterAnimations.Hit);
			break;

		case CharacterAnimations.Turbo:
			break;
		}
	}

	private void SetPermisionFor(params CharacterAnimations[] anim)
	{
		for (int i = 0; i < anim.Length; i++) 
		{
			// The enum's integer value is used as the bit index.
			allowedAnimations [(int)anim[i]] = true;
		}
	}

	private bool GetPermisionFor(CharacterAnimations anim)
	{
		return allowedAnimations [(int)anim];
	}

    /// <summary>
    /// Runs when the AimDuration timer from AimAndShoot fires. Any failed check re-arms the search
    /// instead of firing, so Update tries again.
    /// </summary>
    public void Shoot()
    {
        if (!IsAllowedToDo(CharacterAnimations.Shoot))
        {
            lookingForEnemy = true;
            return;
        }
        if (isInjured || inCover || gunJammed || !CameraMover.Instance.CameraIsBack)
        {
            lookingForEnemy = true;
            return;
        }
        // The target is checked again because its state or position can change during the aim
        // delay.
        if (!IsEnemyShootable(targetEnemy) || !IsEnemyInRange(targetEnemy,gun.fireRange))
        {
            lookingForEnemy = true;
            return;
        }

        if (sfxManager != null)
        {
            sfxManager.Shoot();
        }
        Do(CharacterAnimations.Shoot, shootingSpeed);

        // Damage comes from a pooled bullet, from a delayed TakeDamage or at once; the delayed
        // path checks the target again when it fires.
        if (shootBullets)
        {
            ShootBullet(targetEnemy, gun.firePower);
        }
        else if (shootExtraTimeToDamage > 0)
            Timer.Instance.Wait(shootExtraTimeToDamage, TakeDamage, true);
        else
        {
            TakeDamage();
        }

        PlayBangAnimation();
    }

    /// <summary>
    /// Launches a pooled bullet from the bang animation's position, with gun.firePower times
    /// damageMultiplyer, rounded, as its damage.
    /// </summary>
    protected virtual void ShootBullet(Enemy targetEnemy,int firePower)
    {
        BulletsPool.Instance.ShootBullet(bangAnimation.myTransform.position, targetEnemy, Mathf.RoundToInt(gun.firePower * damageMultiplyer),gun.bulletScale);
    }

    protected void PlayBangAnimation()
    {
        PlayBangAnimation(1);
    }

    protected void PlayBangAnimation(float scale)
    {
        if (bangAnimation != null)
        {
            bangAnimation.Play(scale);
        }
    }

    protected void PlayBangAnimation(float scale,int index)
    {
        if (bangAnimation != null)
        {
            bangAnimation.Play(scale, index);
        }
    }

    protected void PlayBangAnimation(float scale, int index,float speed)
    {
        if (bangAnimation != null)
        {
            bangAnimation.Play(scale, index,speed);
        }
    }

    /// <summary>
    /// Hurts the remembered target only if it is still shootable and in range at this moment;
    /// otherwise the shot deals nothing.
    /// </summary>
    private void TakeDamage()
    {
        if (IsEnemyShootable(targetEnemy) && IsEnemyInRange(targetEnemy, gun.fireRange))
        {
            targetEnemy.Damage(Mathf.RoundToInt(gun.firePower * damageMultiplyer));
        }
    }

    /// <summary>
    /// Queues a reload rather than playing it: BackToDefault runs with reloadAfterDefaultState set,
    /// and ItIsInDefaultState then starts the Reload animation.
    /// </summary>
    public void Reload()
    {
        if (isInjured || inCover || gunJammed) return;
        reloadAfterDefaultState = true;
        BackToDefaultState();
    }

    private void ShieldEffectOff()
    {
        shieldEffectRenderer.enabled = false;
    }
    /// <summary>
    /// Ignored while injured or in god mode. In cover the shield flashes and fades, and damage is
    /// scaled by CoverDamageK, where 0 means no damage. Outside cover the hit is dropped if the
    /// current animation does not allow Hit.
    /// </summary>
    public void GetHit(float damage)
    {
        if (isInjured) return;
        if (GameplayController.isGodMode) return;
        if (inCover)
        {
            shieldEffectFadeTo.Stop();
            // Alpha goes back to 1 before replaying, so a hit during an earlier fade restarts it
            // from fully visible.
            shieldEffectFadeTo.TargetMesh.color =
                new Color(shieldEffectFadeTo.TargetMesh.color.r,
                    shieldEffectFadeTo.TargetMesh.color.g,
                    shieldEffectFadeTo.TargetMesh.color.b,
                    1);
            shieldEffectRenderer.enabled = true;
            shieldEffectFadeTo.PlayFromBegining();
            if (HeroesSettings.Instance.CoverDamageK > 0)
            {
                healthBar.TakeDamage(damage*HeroesSettings.Instance.CoverDamageK);
            }
        }
        else
        {
            if (!IsAllowedToDo(CharacterAnimations.Hit)) return;
            HeroController.Instance.HeroDamaged(damage);
            healthBar.TakeDamage(damage);
            // Zero health injures the hero, except Heros.John while the UI alarm is active, who
            // plays Hit instead.
            if (healthBar.Value == 0&&!(heroName==Heros.John && UIManager.Instance.alarm.IsActive))
            {
                PlayRandom(deathClips);
                GetInjured();
            }
            else {
                PlayRandom(damageClips);
                // This sets immediatelyReturn, which keeps ItIsInDefaultState from starting a
                // queued reload.
                BackToDefaultStateImmediately();
                Do(CharacterAnimations.Hit);
            }
        }
    }

	/// <summary>
	/// Starts the queued reload only if the return to default was not immediate, Reload asked for
	/// it, and no injury, cover or jam blocks it.
	/// </summary>
	protected void ItIsInDefaultState()
	{
		if (isInjured || inCover || gunJammed) return;

        if (!immediatelyReturn && reloadAfterDefaultState)
        {
            if (!IsAllowedToDo(CharacterAnimations.Reload)) return;
            reloading = true;
            UIManager.Instance.ActivateReloadingSign(this);
            Do (CharacterAnimations.Reload, reloadSpeed);
        }
	}

    public void Cover()
    {
        if (!IsAllowedToDo(CharacterAnimations.CoverIn)) return;
		if(isInjured)
			return;

        // A reload in progress is abandoned without clearing reloading, so the end of CoverOut
        // calls Reload again.
        if (reloading)
        {
            if (animationPlaying)
            {
                animationRequests--;
                if (animationRequests <= 0)
                {
                    animationRequests = 0;
                    animationPlaying = false;
                }
            }
            UIManager.Instance.DeactivateReloadingSign(this);
        }

        BackToDefaultStateImmediately();
		inCover = true;
		automaticGetOutOfCover = false;
        Do (CharacterAnimations.CoverIn, 2f);
	}

    public void GetOutOfCover()
    {
        if (!IsAllowedToDo(CharacterAnimations.CoverOut)) return;
        if (isInjured || !inCover) return;

		// While CoverIn or another animation still plays, the request is remembered and the end of
		// CoverIn carries it out.
		if (animationPlaying)
		{
			automaticGetOutOfCover = true;
		}
		else
			Do (CharacterAnimations.CoverOut);
	}

    /// <summary>
    /// Clears jam and reload state and their signs, drops the selection and plays Injured. Being in
    /// cover protects from injury entirely.
    /// </summary>
    public void GetInjured()
    {
        if (!IsAllowedToDo(CharacterAnimations.Injured)) return;
        if (isInjured || inCover) return;

		if (gunJammed)
		{
			gunJammed = false;
			UIManager.Instance.DeactivateGunJamSign(this);
		}
		if (reloading)
		{
			UIManager.Instance.DeactivateReloadingSign(this);
			reloading = false;
		}
		if (UIManager.Instance.IsHeroSelected(this))
		{
			UIManager.Instance.DeactivateSelectionSign(this);
		}
		BackToDefaultStateImmediately ();
        GameplayController.Instance.CurrentGameplay.HeroGotInjured(this);
		Do (CharacterAnimations.Injured);
		isInjured = true;
	}

    public void SetFullHealth()
    {
        GameplayController.Instance.CurrentGameplay.HeroFullHealthResotred(this);
        UIManager.Instance.ShowHealingEffect(this);
        healthBar.SetFullHealth();
    }

    /// <summary>
    /// Only an injured hero can revive. Health refills at once, and isInjured is cleared here and
    /// again when Revive ends.
    /// </summary>
    public void Revive()
    {
        if (!IsAllowedToDo(CharacterAnimations.Revive)) return;
        if (!isInjured) return;

        GameplayController.Instance.CurrentGameplay.HeroRevived(this);
        UIManager.Instance.DeactivateHealthNeedSign(this);
        PlayRandom(recoverClips);
        Do (CharacterAnimations.Revive);
        SetFullHealth();
        isInjured = false;
	}

    /// <summary>
    /// Refused while any animation plays, including the Idle that holds a jammed hero. It aims now
    /// and calls Shoot after AimDuration seconds, and Shoot checks everything again then.
    /// </summary>
    public void AimAndShoot(Vector2 aimTarget)
    {
        if (isInjured || inCover || gunJammed) return;
        if (animationPlaying) return;
        lookingForEnemy = false;
		Aim (aimTarget);
		Timer.Instance.Wait (AimDuration, Shoot, true);
	}

    /// <summary>
    /// Plays GunJam. Its finish shows the jam sign and starts Idle, which only GunUnJam, CoverIn,
    /// Injured or Hit can interrupt.
    /// </summary>
    public void GunJam()
    {
        if (!IsAllowedToDo(CharacterAnimations.GunJam)) return;
        if (isInjured || inCover || reloading) return;

		if (UIManager.Instance.IsHeroSelected(this))
		{
			UIManager.Instance.DeactivateSelectionSign(this);
		}
		BackToDefaultStateImmediately();
		gunJammed = true;
		Do(CharacterAnimations.GunJam);
	}

    /// <summary>
    /// The same rule as the gate in Do, checked first so callers skip their side effects when Do
    /// would refuse.
    /// </summary>
    private bool IsAllowedToDo(CharacterAnimations anim)
    {
        return (!animationPlaying || GetPermisionFor(anim));
    }

    /// <summary>
    /// gunJammed is cleared only when the GunUnJam animation ends, so the hero counts as jammed
    /// while it plays.
    /// </summary>
    public void GunUnJam()
    {
        if (!IsAllowedToDo(CharacterAnimations.GunUnJam)) return;
        if (isInjured || inCover || !gunJammed) return;

        GameplayController.Instance.CurrentGameplay.HeroGunUnJammed(this);
        Do(CharacterAnimations.GunUnJam);
	}

    public void Turbo()
    {
        if (!IsAllowedToDo(CharacterAnimations.Turbo)) return;
        if (isInjured || inCover || gunJammed) return;
		
		BackToDefaultStateImmediately();
		// HeroDoubleTapped gets false here, while DoubleTap passes true.
		GameplayController.Instance.CurrentGameplay.HeroDoubleTapped(this, false);
        PlayRandom(rageClips);
        Do(CharacterAnimations.Turbo);
	}

    public abstract void BackToDefault();

    public abstract void BackToDefaultImmediately();

    public abstract void Aim(Vector3 point);

    /// <summary>
    /// For Heros.John a fall calls GameOver(false). Other heroes play Fall, which nothing can
    /// interrupt, and move to the cemetery after fallOffTime.
    /// </summary>
    public void Fall()
    {
        if (!IsAllowedToDo(CharacterAnimations.Fall)) return;
        if (!isInjured) return;
        if(heroName == Heros.John)
        {
            GameplayController.Instance.GameOver(false);
            return;
        }
        UIManager.Instance.DeactivateHealthNeedSign(this);
        PlayRandom(fallClips);
        Do (CharacterAnimations.Fall);
        feltOff = true;
        Timer.Instance.Wait(fallOffTime, FallOff, true);
	}

    private void FallOff()
    {
        // Assigning transform.parent keeps the hero's world position under the new parent.
        transform.parent = BackgroundManager.Instance.cemeteryTransform;
    }

	/// <summary>
	/// Only the finish that brings pending requests to zero runs, using whatever currentAnimation
	/// is then. Example: Shoot then Hit gives 2; Shoot's timer leaves 1 and does nothing, and Hit's
	/// timer reaches 0 and runs Hit's finish.
	/// </summary>
	private void CurrentAnimationFinished()
	{
		animationRequests--;
		if (animationRequests <= 0)
		{
			animationRequests = 0;
            // ActionFinished runs while animationPlaying is still true; AnimationFinished runs
            // after it is cleared, so its follow-up Do calls are not gated.
            ActionFinished(currentAnimation);
			animationPlaying = false;
            AnimationFinished(currentAnimation);
		}
	}

	private void AnimationFinished(CharacterAnimations anim)
	{
		if (anim != CharacterAnimations.Injured && isInjured)
		{
			GetInjured ();
		}
		else
		{
			switch (anim) 
			{
			case CharacterAnimations.Shoot:
				shots++;
				// Example: with magazineCapacity 6, the sixth finished Shoot resets shots and
				// reloads, and the others go back to searching.
				if (shots == gun.magazineCapacity)
				{
					shots = 0;
                    Reload();
				}
				else
				{
                    _LookForEnemy();
				}
				break;

			case CharacterAnimations.Reload:
                    // Goes back to the old target if it is still valid, otherwise searches;
                    // reloading is cleared afterwards.
                    if (IsEnemyShootable(targetEnemy)&&IsEnemyInRange(targetEnemy,gun.fireRange))
                    {
                        AimAndShoot(targetEnemy.EnemyHeadTransform.position);
                    }
                    else {
                        _LookForEnemy();
                    }

				reloading = false;
				UIManager.Instance.DeactivateReloadingSign (this);
				break;

			case CharacterAnimations.CoverIn:
				if (automaticGetOutOfCover)
				{
                    GetOutOfCover();
				}
				break;

			case CharacterAnimations.Injured:
				UIManager.Instance.ActivateHealthNeedSign(this);
                // Extends the first health-need sign to 30 seconds when this hero is alone on the
                // cart; Update repeats this every frame while injured.
                if (heroName == Heros.John && HeroController.Instance.IsJohnnyAlloneOnTheCart())
                {
                    UIManager.Instance.healthNeedSigns[0].duration = 30f;
                }
				break;

			case CharacterAnimations.CoverOut:
				inCover = false;
				// A jam from before cover is played again: the flag is cleared, and GunJam sets it
				// while replaying the animation and sign.
				if (gunJammed)
				{
					gunJammed = false;
					GunJam ();
				}
				else if (reloading)
                    Reload();
				else
				{
                    _LookForEnemy();
				}
				break;

			case CharacterAnimations.Revive:
				isInjured = false;
                _LookForEnemy();
				break;

			case CharacterAnimations.GunUnJam:
				gunJammed = false;
				_LookForEnemy();
				break;

			case CharacterAnimations.Turbo:
				// Turbo cancels any reload in progress.
				reloading = false;
				_LookForEnemy();
				break;

			case CharacterAnimations.Hit:
				// A jam interrupted by the hit is played again, but a reload it interrupted is
				// dropped rather than resumed.
				if (gunJammed)
					GunJam ();
				else if (IsReloading)
				{
					reloading = false;
					_LookForEnemy();
				}
                else
                    _LookForEnemy();
				break;

			case CharacterAnimations.GunJam:
				UIManager.Instance.ActivateGunJamSign (this);
				// Idle keeps the jammed hero in a playing state until GunUnJam.
				Do (CharacterAnimations.Idle);
				break;

            case CharacterAnimations.Idle:
                break;
			}
		}
	}

	/// <summary>
	/// The subclass resets the pose at once, and the flag stops ItIsInDefaultState from starting a
	/// queued reload.
	/// </summary>
	public void BackToDefaultStateImmediately()
    {
		immediatelyReturn = true;
		BackToDefaultImmediately();
	}

    /// <summary>
    /// A reload queued by Reload may start from ItIsInDefaultState after this return.
    /// </summary>
    public void BackToDefaultState()
    {
        immediatelyReturn = false;
        BackToDefault();
    }
    
    /// <summary>
    /// Searches for a target each frame, skipping frames during a reload or while the camera is not
    /// back.
    /// </summary>
    private void Update()
    {
        if (isInjured && heroName == Heros.John && HeroController.Instance.IsJohnnyAlloneOnTheCart())
        {
            UIManager.Instance.healthNeedSigns[0].duration = 30f;
        }

        if (IsReloading)
        {
            return;
        }

        if (lookingForEnemy)
        {
            if (CameraMover.Instance.CameraIsBack)
            {
                // One jam roll per finished Shoot or Reload. Integer Random.Range excludes its
                // upper bound, so the chance is 1 in 10 × magazineCapacity, e.g. 1/60 for a
                // 6-round magazine; Heros.John never jams.
                if (shouldGunJam && gunJamTest)
                {
                    gunJamTest = false;
                    if (heroName != Heros.John && UnityEngine.Random.Range(0, 10 * gun.magazineCapacity) == 1)
                    {
                        GunJam();
                        lookingForEnemy = false;
                        return;
                    }
                }
                // A locked target is kept while it is out of range or invincible, so the hero
                // waits for it; the lock drops only when the enemy is inactive, dead or null.
                if (LockedOnEnemy)
                {
                    if (IsLockedOnEnemyShootable(targetEnemy))
                    {
                        if (!targetEnemy.IsInvincinle && IsEnemyInRange(targetEnemy, gun.fireRange))
                        {
                            lookingForEnemy = false;
                            ShootAtEnemy(targetEnemy);
                        }
                        return;
                    }
                    else
                    {
                        LockedOnEnemy = false;
                    }
                }
                // Without automatic search, an unlocked hero waits for LockOnEnemy.
                if (!_automaticallyLookForEnemy)
                {
                    return;
                }

                // Collects shootable, in-range enemies and their PosInScene total, skipping
                // carriers.
                List<Enemy> availableEnemies = new List<Enemy>();
                float totalPos = 0; 

                for (int i = 0; i < EnemyController.Instance.activeEnemies.Count; i++)
                {
                    if (EnemyController.Instance.activeEnemies[i].type == EnemyType.Carrier)
                    {
                        continue;
                    }
                    if (IsEnemyShootable(EnemyController.Instance.activeEnemies[i]) && IsEnemyInRange(EnemyController.Instance.activeEnemies[i], gun.fireRange))
                    {
                        availableEnemies.Add(EnemyController.Instance.activeEnemies[i]);
                        totalPos += EnemyController.Instance.activeEnemies[i].PosInScene;
                    }
                }
                if (availableEnemies.Count > 0)
                {
                    // Weighted pick where each chance is proportional to PosInScene. Example:
                    // values 0.2 and 0.6 give a total of 0.8; a roll of 0.5 is above 0.2, so the
                    // second enemy is shot, with chance 0.6/0.8.
                    float rnd = UnityEngine.Random.Range(0, totalPos);
                    totalPos = 0;

                    for (int i = 0; i < availableEnemies.Count; i++)
                    {
                        if (rnd <= totalPos + availableEnemies[i].PosInScene)
                        {
                            lookingForEnemy = false;
                            ShootAtEnemy(availableEnemies[i]);
                            break;
                        }
                        else
                        {
                            totalPos += availableEnemies[i].PosInScene;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Compares PosInScene with 1 - range: a fireRange of 0.3 accepts positions above 0.7, and a
    /// range of 1 accepts any positive position.
    /// </summary>
    private bool IsEnemyInRange(Enemy enemy,float range)
    {
        return (enemy.PosInScene > 1 - range);
    }

    /// <summary>
    /// Returns to searching after an action: cancels a queued reload, goes back to the default
    /// pose, and arms the jam roll only if the last animation was Shoot or Reload.
    /// </summary>
    private void _LookForEnemy()
    {
        reloadAfterDefaultState = false;
        BackToDefaultState();
        gunJamTest = currentAnimation == CharacterAnimations.Shoot || currentAnimation == CharacterAnimations.Reload;
        lookingForEnemy = true;
    }
	/// <summary>
	/// Turns on automatic scanning. StopLookingForEnemy clears only that flag, so a locked target
	/// is still used.
	/// </summary>
	public void LookForEnemy()
	{
        _automaticallyLookForEnemy = true;
		lookingForEnemy = true;
	}

    public void StopLookingForEnemy()
    {
        _automaticallyLookForEnemy = false;
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    public void Activate()
    {
        myGameObject.SetActive(true);
    }
    /// <summary>
    /// Looser than IsEnemyShootable because it ignores show-only, invincible and position, so a
    /// lock lasts through those states.
    /// </summary>
    public static bool IsLockedOnEnemyShootable(Enemy enemy)
    {
        return enemy!=null&&enemy.IsActive && enemy.IsAlive;
    }

    public static bool IsEnemyShootable(Enemy enemy)
    {
        // Positions of 0 or less are excluded, along with show-only, inactive, dead or invincible
        // enemies.
        return (enemy != null && !enemy.IsForShow && enemy.IsActive && enemy.IsAlive && !enemy.IsInvincinle && enemy.PosInScene > 0);
    }

    /// <summary>
    /// Called before currentAnimation changes, so overrides still see the previous animation.
    /// </summary>
    protected virtual void BeforeDo(CharacterAnimations anim)
    {

    }

    /// <summary>
    /// Called when the last pending request ends, before animationPlaying is cleared.
    /// </summary>
    protected virtual void ActionFinished(CharacterAnimations anim)
    {

    }

    void _SetOutfitMaterial(Material material)
    {
        for (int i = 0; i < allRenderers.Length; i++)
        {
            allRenderers[i].sharedMaterial = material;
        }
    }

    /// <summary>
    /// Looks up the material by index in ItemsInfo.heroesOutfit, assigns it to each renderer's
    /// sharedMaterial, then lets subclasses react through OutfitSet.
    /// </summary>
    public void SetOutfit(int index)
    {
        Material mat = ItemsInfo.Instance.heroesOutfit[index];
        for (int i = 0; i < allRenderers.Length; i++)
        {
            allRenderers[i].sharedMaterial = mat;
        }
        OutfitSet(index);
    }

    protected virtual void OutfitSet(int index)
    {
    }
   
    #region sound

    /// <summary>
    /// Each sound helper checks its clips and player, then plays from a coroutine after an optional
    /// delay; all of them use the single player source, so a new clip replaces the one playing.
    /// </summary>
    protected void PlayLoopRandom(AudioClip[] clips,float wait = 0f)
    {
        if(clips!=null&&clips.Length>0&&player!=null)
        {
            StartCoroutine(_PlayLoopRandom(clips,wait));
        }
    }

    private IEnumerator _PlayLoopRandom(AudioClip[] clips,float wait)
    {
        if (wait > 0)
        {
            yield return new WaitForSeconds(wait);
        }
        player.loop = true;
        // Integer Random.Range excludes the max, so any index from 0 to Length - 1 can be picked.
        player.clip = clips[UnityEngine.Random.Range(0,clips.Length)];
        player.Play();
    }

    protected void PlayLoop(AudioClip clip, float wait = 0f)
    {
        if (clip!=null && player != null)
        {
            StartCoroutine(_PlayLoop(clip, wait));
        }
    }

    private IEnumerator _PlayLoop(AudioClip clip, float wait)
    {
        if (wait > 0)
        {
            yield return new WaitForSeconds(wait);
        }
        player.loop = true;
        player.clip = clip;
        player.Play();
    }

    protected void PlayRandom(AudioClip[] clips, float wait = 0f)
    {
        if (clips != null && clips.Length > 0 && player != null)
        {
            StartCoroutine(_PlayRandom(clips, wait));
        }
    }

    private IEnumerator _PlayRandom(AudioClip[] clips, float wait)
    {
        if (wait > 0)
        {
            yield return new WaitForSeconds(wait);
        }
        // loop is reset so a one-shot clip does not keep the looping flag left by PlayLoop or
        // PlayLoopRandom.
        player.loop = false;
        player.clip = clips[UnityEngine.Random.Range(0, clips.Length)];
        player.Play();
    }

    protected void Play(AudioClip clip, float wait = 0f)
    {
        if (clip != null && player != null)
        {
            StartCoroutine(_Play(clip, wait));
        }
    }

    private IEnumerator _Play(AudioClip clip, float wait)
    {
        if (wait > 0)
        {
            yield return new WaitForSeconds(wait);
        }
        player.loop = false;
        player.clip = clip;
        player.Play();
    }


    #endregion
    
}
