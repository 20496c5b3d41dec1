using UnityEngine;

/// <summary>
/// The horse pulling the cart. While the player holds the rush it runs fast; the enemies are
/// told the cart's speed changed at both ends of a rush.
/// </summary>
public class Horse : MonoBehaviour
{
    private static Horse _instance;
    public static Horse Instance { get { return _instance; } }

    public Animation animations;

    private float rushDuration;
    private float rushFillDuration;
    private bool runningFast;

    void Awake()
    {
        _instance = this;
        CartInfo info = ItemsInfo.Instance.cartsInfo[Informations.Instance.GetSelectedHorseLevel()];
        rushDuration = info.rushDuration;
        rushFillDuration = info.rushFillDuration;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public bool IsRunningFast { get { return runningFast; } }
    public float RushDuration { get { return rushDuration; } }
    public float RushFillDuration { get { return rushFillDuration; } }

    public void Rush(bool fast)
    {
        if (runningFast == fast)
            return;
        runningFast = fast;
        animations.Play((fast ? HorseAnimations.RunFast : HorseAnimations.Run).ToString().ToLower());
        EnemyController.Instance.CartSpeedChanged();
        if (fast)
            GameplayController.Instance.CurrentGameplay.SpeedStarted();
        else
            GameplayController.Instance.CurrentGameplay.SpeedEnded();
    }
}
