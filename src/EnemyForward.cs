using UnityEngine;

/// <summary>
/// An enemy waiting on the road ahead of the cart, seen when the camera turns forward. The cart
/// closes in on it; a tap has Johnny shoot it down, and one left alone is run over by the cart,
/// hurting every hero.
/// </summary>
public class EnemyForward : MonoBehaviour
{
    public Transform myTransform;
    public GameObject myGameObject;
    public BoxCollider2D myCollider;
    public Animation animations;
    /// <summary>
    /// How far ahead of the forward view's right edge it waits, before its extra space.
    /// </summary>
    public float startDistance;
    /// <summary>
    /// Where the cart's front is; reaching it, the enemy is hit by the cart.
    /// </summary>
    public Transform cartFront;
    public float damageAmount;
    public int shootCount;

    private bool alive;

    public bool IsActive { get { return myGameObject.activeInHierarchy; } }

    public void Initialize()
    {
        GameplayController.Instance.touchAgent.RegisterColliderHandler(myCollider, Touched);
        myGameObject.SetActive(false);
    }

    public void Activate(float extraSpace)
    {
        Rect view = CameraMover.Instance.cameraBounds;
        float right = CameraMover.Instance.AppearingEnemyX + view.width + CameraMover.Instance.forwardDistance;
        myTransform.position = new Vector3(right + startDistance + extraSpace, myTransform.position.y, myTransform.position.z);
        alive = true;
        myCollider.enabled = !CameraMover.Instance.CameraIsBack;
        myGameObject.SetActive(true);
        Play(GeneralEnemyForwardAnimations.Idle);
        EnemyForwardController.Instance.EnemyForwardActivated(this);
    }

    /// <summary>
    /// Only seen, and so only tapped, while the camera looks forward; unseen it still comes on.
    /// </summary>
    public void CameraMoved(bool isBack)
    {
        myCollider.enabled = !isBack;
    }

    void Touched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
    {
        if (e != TouchAgent.ColliderTouchEvent.Touched || !alive)
            return;
        UIManager.Instance.EnemyForwardTouched(this);
        HeroController.Instance.JohnnyShootForward(myTransform.position, shootCount);
        Killed(GeneralEnemyForwardAnimations.Boom, true);
    }

    void Update()
    {
        if (!alive)
        {
            if (!animations.isPlaying)
            {
                myGameObject.SetActive(false);
                EnemyForwardController.Instance.EnemyForwardDeactivated(this);
            }
            return;
        }
        myTransform.position -= new Vector3(Cart.Instance.CurrentSpeed * Time.deltaTime, 0);
        if (myTransform.position.x <= cartFront.position.x)
        {
            HeroController.Instance.HurtAllHeros(damageAmount);
            Killed(GeneralEnemyForwardAnimations.HitByCart, false);
        }
    }

    void Killed(GeneralEnemyForwardAnimations anim, bool byUser)
    {
        alive = false;
        Play(anim);
        EnemyForwardController.Instance.EnemyForwardKilled(this, byUser);
    }

    void Play(GeneralEnemyForwardAnimations anim)
    {
        animations.Play(anim.ToString().ToLower());
    }
}
