/*
 * A barrel is reused: Activate resets its state and starts the fuse, and Explode runs once, from a
 * tap or from Update when the fuse runs out. The barrel stays active until Deactivate even while
 * IsExploding is true, so the pool can tell it is still out but can no longer be tapped.
 */
using UnityEngine;

/// <summary>
/// A released TNT barrel lying on the road. Tapping it, or its fuse running out, blows it up and
/// kills the enemies in the scene (EnemyController.KillAllEnemiesByTNT).
/// </summary>
public class TNTMarker : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;
    public BoxCollider2D myCollider;
    public Renderer barrelRenderer;
    public GameObject explosion;
    public AudioSource explosionSound;
    public float fuseDuration = 4;
    public float explosionDuration = 1;

    private bool exploding;
    private float activateTime;

    public bool IsActive { get { return myGameObject.activeInHierarchy; } }
    public bool IsExploding { get { return exploding; } }

    void Start()
    {
        GameplayController.Instance.touchAgent.RegisterColliderHandler(myCollider, Touched);
    }

    public void Activate(Vector3 position)
    {
        myTransform.position = position;
        exploding = false;
        // The fuse counts game time from here. For example, a barrel activated at 10 with
        // fuseDuration 4 goes off in the first frame after 14.
        activateTime = Time.time;
        barrelRenderer.enabled = true;
        explosion.SetActive(false);
        myCollider.enabled = true;
        myGameObject.SetActive(true);
    }

    void Touched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
    {
        if (e == TouchAgent.ColliderTouchEvent.Touched)
            Explode();
    }

    void Update()
    {
        if (!exploding && Time.time - activateTime > fuseDuration)
            Explode();
    }

    void Explode()
    {
        exploding = true;
        // With the collider off, the touch lookup skips the barrel, so it can't be tapped again
        // during the explosion. The exploding flag also keeps the fuse from firing it a second
        // time.
        myCollider.enabled = false;
        barrelRenderer.enabled = false;
        explosion.SetActive(true);
        explosionSound.Play();
        EnemyController.Instance.KillAllEnemiesByTNT(myTransform.position);
        // With mindPause true, the explosion's wait stops while the game is paused.
        Timer.Instance.Wait(explosionDuration, Deactivate, true);
    }

    void Deactivate()
    {
        myGameObject.SetActive(false);
    }
}
