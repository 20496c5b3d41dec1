/*
 * Controls one enemy projectile: Activate parents it to the caster, zeroes its x and y scale so it
 * grows back to its starting size, and schedules an attack alert. When growth ends it unparents
 * and flies along moveTo, and when the flight ends it applies its behavior to the heroes and hides
 * itself. Start configures the three tweens, hooks their end events and hides the object.
 */
using UnityEngine;

public class WizardMagic : MonoBehaviour
{
	public GameObject myGameObject;
	public SpriteRenderer sprite;
	public Transform myTransform;

	public ScaleTo scaleTo;
	public MeshColorTo colorTo;
	public MoveTo moveTo;

	private WizardBehavior behavior;
	private float damageAmount;
	private Enemy enemy;
	/// <summary>
	/// Activation counter captured by each queued alert callback.
	/// </summary>
	private int activations;

	public bool IsActive
	{
		get
		{
			return myGameObject.activeInHierarchy;
		}
	}

	public bool OnTheGo
	{
		get
		{
			return moveTo.enabled;
		}
	}

	private void Start()
	{
		scaleTo.Duration = 3;
		scaleTo.EaseMode = GalvelioEaseMode.CubicInOut;
		scaleTo.MaxPlayCount = 1;
		scaleTo.PingPongLoop = false;
		// Captures the authored scale as the growth target before any Activate zeroes x and y.
		scaleTo.TargetScale = myTransform.localScale;
		scaleTo.OnActionEvent += new GalvelioActionCare.HandleActionEvent(scaleTo_OnActionEvent);

		colorTo.Duration = 3;
		colorTo.EaseMode = GalvelioEaseMode.CubicInOut;
		colorTo.MaxPlayCount = 1;
		colorTo.PingPongLoop = false;


		moveTo.Duration = 0.6f;
		moveTo.EaseMode = GalvelioEaseMode.Linear;
		moveTo.MaxPlayCount = 1;
		moveTo.PingPongLoop = false;
		moveTo.OnActionEvent += new GalvelioActionCare.HandleActionEvent(moveTo_OnActionEvent);

		// Start runs once, so later activations reuse these settings, except the scale duration
		// that Activate sets each time.
		myGameObject.SetActive(false);
	}

	public void Deactivate()
	{
		myGameObject.SetActive(false);
	}

	void moveTo_OnActionEvent(GalvelioActionCare act, GalvelioActionEvent e)
	{
		// Effects apply only when the flight ends, using the damage stored by the latest Activate.
		if(e == GalvelioActionEvent.OnEnded)
		{
			switch (behavior)
			{
				case WizardBehavior.HurtHeros:
					HeroController.Instance.HurtHerosRandomly(0.6f, damageAmount);
					break;
				case WizardBehavior.MakeGunsJam:
					HeroController.Instance.MakeGunsJamRandomly(0.6f);
					break;
				case WizardBehavior.Both:
					HeroController.Instance.HurtHerosRandomly(0.6f, damageAmount);
					HeroController.Instance.MakeGunsJamRandomly(0.6f);
					break;
				default: Debug.Log("TODO behavior for behavior type " + behavior);
					break;
			}

			myGameObject.SetActive(false);
		}
	}

	/// <summary>
	/// When false, the projectile grows and then waits until Shoot is called.
	/// </summary>
	bool shootAfterScale = true;
	private void scaleTo_OnActionEvent(GalvelioActionCare act, GalvelioActionEvent e)
	{
		if(e == GalvelioActionEvent.OnEnded && shootAfterScale)
		{
			Shoot();
		}
	}

	public void Shoot()
	{
		// Unparenting keeps the world position, so the flight starts where growth ended and no
		// longer follows the caster.
		myTransform.parent = null;
		moveTo.PlayFromBegining();
	}


	public void Activate(Transform parenttransform, Sprite bulletSprite, WizardBehavior behavior, float damageAmount, Enemy enemyRequesting, float scaleDuration = 3, float localZ = -1, bool shootAfterScale = true)
	{
		// Stops any tween still running from a previous use, so a reused projectile restarts from
		// the beginning.
		scaleTo.Stop();
		colorTo.Stop();
		moveTo.Stop();

		this.shootAfterScale = shootAfterScale;
		scaleTo.Duration = scaleDuration;

		this.enemy = enemyRequesting;
		this.damageAmount = damageAmount;
		this.behavior = behavior;

		myTransform.parent = parenttransform;
		myTransform.localPosition = new Vector3(0, 0, localZ);
		myTransform.localScale = new Vector3(0, 0, myTransform.localScale.z);
		sprite.sprite = bulletSprite;

		myGameObject.SetActive(true);

		// The alert shows enemyAttackAlertTime seconds before growth ends, e.g. 3 - 0.8 = 2.2 s.
		// If the alert time exceeds scaleDuration the wait is negative.
		// The timer cannot be cancelled, so an alert left from an earlier activation is dropped.
		int activation = ++activations;
		Timer.Instance.Wait(scaleTo.Duration - GeneralSettings.Instance.enemyAttackAlertTime, () => { if (activation == activations && IsActive) ShowAlert(); });

		scaleTo.PlayFromBegining();
	}

	private void ShowAlert()
	{
		UIManager.Instance.ActivateAttackSign(enemy, 0.8f);
	}
}
