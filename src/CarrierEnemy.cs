using UnityEngine;

/// <summary>
/// Enemy that carries an item past the cart and runs off with it. It never attacks, heroes only
/// shoot it when told to, and killed it drops what it carries.
/// </summary>
public class CarrierEnemy : Enemy
{
    public Transform itemTransform;
    /// <summary>
    /// One per CarriyingItem; only the carried one shows.
    /// </summary>
    public Renderer[] itemRenderers;

    private CarriyingItem item;

    public CarriyingItem Item { get { return item; } }
    public Vector3 ItemPosition { get { return itemTransform.position; } }

    /// <summary>
    /// Coins come by EnemySettings.CarrierEnemyCoins; turbos and health boxes one at a time.
    /// </summary>
    public int ItemCount
    {
        get { return item == CarriyingItem.Coins ? EnemySettings.Instance.CarrierEnemyCoins : 1; }
    }

    public override bool IsBoss { get { return false; } }

    public void Activate(CarriyingItem item)
    {
        this.item = item;
        for (int i = 0; i < itemRenderers.Length; i++)
            itemRenderers[i].enabled = i == (int)item;
        EnemyInfo info = ItemsInfo.Instance.enemiesInfo[(int)EnemyType.Carrier];
        damageAmount = info.damageAmount;
        armor.resistances = (int[])info.resistants.Clone();
        Activate();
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
    /// Runs into the scene, slowly falls back within the heroes' reach, then runs off out of sight.
    /// </summary>
    protected override void ReachedToDestitnationAutoPilot()
    {
        switch (strategyLevel)
        {
            case 0:
                GoToPos(0.7f, 4);
                break;
            case 1:
                GoToPos(0.5f, 8);
                break;
            default:
                GoToPos(-3.5f, 8);
                break;
        }
    }

    protected override void CurrentAnimationFinished()
    {
        animationPlaying = false;
        SetProgress(0);
    }

    protected override void UpdateEnemy()
    {
    }

    public override void Run()
    {
        if (IsAlive)
            PlayAnimation(CarrierEnemyAnimations.Run.ToString().ToLower(), ProgressK);
    }

    public override void GotHeavyShot()
    {
    }

    public override void Die()
    {
        if (animationPlaying)
            return;
        animationPlaying = true;
        DeactivateAttackSign();
        PlayRandom(deatchClips);
        AnimationWillFinishIn(PlayAnimation(CarrierEnemyAnimations.GotKilled.ToString().ToLower(), 1));
        SetProgress(0.5f);
        IsAlive = false;
    }

    public override void GotKilledByTNT(Vector3 tntPosition)
    {
        Die();
    }
}
