/*
 * Keeps a fixed pool of bullets that fly toward a hero or an enemy's head and deal damage when
 * they arrive. Start builds the pool. The ShootBullet overloads give a free slot its target,
 * damage and scale. Update moves each active bullet and resolves its hit, with the parallel arrays
 * sharing one index per bullet.
 */
using UnityEngine;

/// <summary>
/// Bullets flying at a hero or at an enemy; each hurts its target when it gets there, if the target
/// can still be hurt.
/// </summary>
public class BulletsPool : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so callers get null once the pool is gone.
    /// </summary>
    private static BulletsPool _instance;
    public static BulletsPool Instance { get { return _instance; } }

    public GameObject bulletPrefab;
    public int count;
    public float speed;

    private Transform[] bullets;
    private Hero[] heroTargets;
    private Enemy[] enemyTargets;
    private float[] damages;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
        bullets = new Transform[count];
        heroTargets = new Hero[count];
        enemyTargets = new Enemy[count];
        damages = new float[count];
        for (int i = 0; i < count; i++)
        {
            bullets[i] = Instantiate(bulletPrefab).transform;
            bullets[i].parent = transform;
            bullets[i].gameObject.SetActive(false);
        }
    }

    public void ShootBullet(Vector3 from, Hero target, float damage)
    {
        Shoot(from, target, null, damage, 1);
    }

    public void ShootBullet(Vector3 from, Enemy target, int damage, float scale)
    {
        Shoot(from, null, target, damage, scale);
    }

    void Shoot(Vector3 from, Hero hero, Enemy enemy, float damage, float scale)
    {
        // Takes the first inactive slot; when all count bullets are in flight, the shot is not
        // fired.
        for (int i = 0; i < count; i++)
        {
            if (bullets[i].gameObject.activeSelf)
                continue;
            heroTargets[i] = hero;
            enemyTargets[i] = enemy;
            damages[i] = damage;
            bullets[i].position = from;
            bullets[i].localScale = new Vector3(scale, scale, scale);
            bullets[i].gameObject.SetActive(true);
            return;
        }
    }

    void Update()
    {
        for (int i = 0; i < count; i++)
        {
            if (!bullets[i].gameObject.activeSelf)
                continue;
            // Each shot sets exactly one target, so a null hero means the bullet chases the enemy.
            Vector3 target = heroTargets[i] != null ? heroTargets[i].myTransform.position : enemyTargets[i].EnemyHeadTransform.position;
            Vector3 way = target - bullets[i].position;
            // Travel stays in the x-y plane, and the bullet keeps its starting depth.
            way.z = 0;
            float step = speed * Time.deltaTime;
            // For example, a speed of 10 at 0.02 s a frame gives a step of 0.2, so a bullet 1 unit
            // away moves 0.2 closer; once it is within 0.2, it lands.
            if (way.magnitude > step)
            {
                bullets[i].position += way * (step / way.magnitude);
                continue;
            }
            bullets[i].gameObject.SetActive(false);
            // A hero target is always hit; an enemy is hurt only if Hero.IsEnemyShootable allows
            // it, with the damage cut to a whole number.
            if (heroTargets[i] != null)
                heroTargets[i].GetHit(damages[i]);
            else if (Hero.IsEnemyShootable(enemyTargets[i]))
                enemyTargets[i].Damage((int)damages[i]);
        }
    }
}
