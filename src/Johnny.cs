/*
 * Turns three body parts toward an aim point, switches the head and right hand between back-facing
 * and forward-facing poses, and fires shot animations and a three-hit attack on all enemies. Start
 * subscribes to the body's default-state event, and Initialize takes the hand renderers from the
 * gun. Aim and BackToDefault use the same AimDuration, so all three parts move together.
 */
using UnityEngine;
using System.Collections;

public class Johnny : Hero
{
    public BodyPart body;
    public BodyPart head;
    public BodyPart hand;
    public Transform headProxy;
    public Transform rightHandProxy;
    public Transform handRopeTransform;
    public Renderer handBack;
    public Renderer handForward;
    public Renderer[] outfit5Additionals;

    private float degrees;

    protected override void OutfitSet(int index)
    {
        // Index 4 is the only outfit that shows the extra renderers; every other index hides them.
        if(index == 4)
        {
            for(int i=0; i < outfit5Additionals.Length; i++)
            {
                outfit5Additionals[i].enabled = true;
            }
        } 
        else
        {
            for (int i = 0; i < outfit5Additionals.Length; i++)
            {
                outfit5Additionals[i].enabled = false;
            }
        }
    }
       

    protected void Start()
    {
        base.Start();
        body.OnDefaultState += body_OnDefaultState;
    }

    public override void Initialize()
    {
        // The cast throws if gun is not a JohnnyGun. The renderers taken from it replace the
        // assigned ones, and the starting state matches LookBack.
        JohnnyGun johnnyGun = (JohnnyGun)gun;
        handBack = johnnyGun.handBack;
        handForward = johnnyGun.handForward;
        handForward.enabled = false;
        handBack.enabled = true;
    }

	void body_OnDefaultState(BodyPart b)
	{
		ItIsInDefaultState();
	}

	public override void Aim(Vector3 point)
	{
		// The degrees field is reused for each part. The body turns a fifth of its angle in the
		// opposite direction.
		degrees = MathHelper.GetDegrees(body.myTransform.position, point)*(-0.2f);
		body.RotateTo(degrees, AimDuration);
		// The hand adds the body's rotation and subtracts 20. For example, a body angle of 50
		// gives -10, so a hand angle of 30 gives 30 - 10 - 20 = 0.
		degrees = MathHelper.GetDegrees(hand.myTransform.position, point) +degrees-20;
		hand.RotateTo(degrees, AimDuration);
		degrees = MathHelper.GetDegrees(head.myTransform.position, point)*0.4f;
		head.RotateTo(degrees, AimDuration);
	}

	public override void BackToDefault()
	{
		body.BackToDefault(AimDuration);
		head.BackToDefault(AimDuration);
		hand.BackToDefault(AimDuration);

	}

	public override void BackToDefaultImmediately()
	{
		// A zero duration snaps the parts back at once.
		body.BackToDefault(0);
		head.BackToDefault(0);
		hand.BackToDefault(0);
	}

    public void LookForward()
    {
        // A negative x scale mirrors the head and hand, and LookBack restores them. Only one hand
        // renderer is enabled at a time.
        headProxy.localScale = new Vector3(-1, 1, 1);
        rightHandProxy.localScale = new Vector3(-1, 1, 1);
        handBack.enabled = false;
        handForward.enabled = true;
    }

    public void LookBack()
    {
        headProxy.localScale = new Vector3(1, 1, 1);
        rightHandProxy.localScale = new Vector3(1, 1, 1);
        handBack.enabled = true;
        handForward.enabled = false;
    }

	public void ShootForward (int shootCount)
	{
        if(sfxManager != null)
            sfxManager.Shoot();
		animationPlaying = false;
        // This is (1 / scale) * shootingSpeed. A slowmotionScale of 0.5 with shootingSpeed 1 gives
        // 2.
        float speed = 1 / TimeManager.Instance.slowmotionScale * shootingSpeed;
        Do(CharacterAnimations.Shoot, speed);
        PlayBangAnimation(1f, 1, speed);      
	}
  
    private IEnumerator ShootForwardHelper(int shootCount)
    {
        float speed = 1 / TimeManager.Instance.slowmotionScale * 2f*shootingSpeed;
        // The wait is the clip length divided by the doubled speed. A 1 s clip at speed 4 waits
        // 0.25 + 0.05 s.
        float duration = animations[0]["shoot"].length/speed;
        Debug.Log("speed= "+speed + ", duration = " + duration +", length="+animations[0]["shoot"].length);
        for (int i = 0; i < shootCount; i++)
        {
            if (sfxManager != null)
                sfxManager.Shoot();
            animationPlaying = false;
            Do(CharacterAnimations.Shoot, speed);
            PlayBangAnimation();
            yield return new WaitForSeconds(duration+0.05f);
        }
        // After the loop, the shoot clip speed is set back to 1 on every animation.
        for (int i = 0; i < animations.Length; i++)
        {
            animations[i]["shoot"].speed = 1;
        }
    }


    protected override IEnumerator TurboAnimationHelper(float animationDuration)
    {
        // The combined power is split into three equal hits. For example, 90 gives 30 each, and
        // with a duration of 1 s the hits land at 0, 0.32 and 0.62 s.
        float everyDamage = TurboPowerCombined / 3;

        EnemyController.Instance.HurtAllEnemies(everyDamage);
        PlayBangAnimation(2f, 5);
        yield return new WaitForSeconds(0.32f * animationDuration);

        EnemyController.Instance.HurtAllEnemies(everyDamage);
        PlayBangAnimation(2f,5);
        yield return new WaitForSeconds(0.3f * animationDuration);

        EnemyController.Instance.HurtAllEnemies(everyDamage);
        
        PlayBangAnimation(2f,5);
    }
}
