using UnityEngine;

/// <summary>
/// The cart the heroes ride. Enemies live in the cart's frame, so its speed only tells them how fast
/// they close in: at normal speed SpeedK is 1, a faster cart lowers it and a slower one raises it.
/// </summary>
public class Cart : MonoBehaviour
{
    private static Cart _instance;
    public static Cart Instance { get { return _instance; } }

    public Transform[] heroPlaceTransforms;
    public RopeAnchors ropeAnchors;
    public GameObject magnetGameObject;
    /// <summary>
    /// World units a second for each point of a ride's speed.
    /// </summary>
    public float speedUnit;

    private CartInfo info;
    private float normalSpeed;
    private float fastSpeed;
    private float speedScale = 1;
    private float fromScale;
    private float toScale;
    private float scaleDuration;
    private float scaleTime;
    private bool scaling;
    private bool magnet;

    void Awake()
    {
        _instance = this;
        int ride = GameController.Instance.IsEditorVersion() ? ItemsInfo.Instance.horseLevelFromLevelEditor : Informations.Instance.GetSelectedHorseLevel();
        info = ItemsInfo.Instance.cartsInfo[ride];
        normalSpeed = info.normalSpeed * speedUnit;
        fastSpeed = info.fastSpeed * speedUnit;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public float CurrentSpeed
    {
        get { return (Horse.Instance != null && Horse.Instance.IsRunningFast ? fastSpeed : normalSpeed) * speedScale; }
    }

    /// <summary>
    /// A stopped cart counts as a tenth of its normal speed, so enemies rush in without end.
    /// </summary>
    public float SpeedK
    {
        get { return normalSpeed / Mathf.Max(CurrentSpeed, normalSpeed * 0.1f); }
    }

    public float SpeedScale { get { return speedScale; } }

    /// <summary>
    /// The selected ride's speeds and rush times.
    /// </summary>
    public CartInfo Info { get { return info; } }

    public bool IsMagnetOn { get { return magnet; } }

    public void HasMagnet(bool has)
    {
        magnet = has;
        magnetGameObject.SetActive(has);
    }

    /// <summary>
    /// Brings the speed to scale times its own over duration seconds of game time.
    /// </summary>
    public void SetSpeedScale(float scale, float duration)
    {
        fromScale = speedScale;
        toScale = scale;
        scaleDuration = duration;
        scaleTime = 0;
        scaling = true;
    }

    void Update()
    {
        if (!scaling)
            return;
        scaleTime += Time.deltaTime;
        float t = scaleDuration <= 0 ? 1 : scaleTime / scaleDuration;
        speedScale = Mathf.Lerp(fromScale, toScale, t);
        if (t >= 1)
        {
            speedScale = toScale;
            scaling = false;
        }
        EnemyController.Instance.CartSpeedChanged();
    }
}
