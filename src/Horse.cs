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

    private bool runningFast;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public bool IsRunningFast { get { return runningFast; } }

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
