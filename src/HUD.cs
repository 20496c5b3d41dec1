using UnityEngine;

/// <summary>
/// The gameplay's controls: the cover bar (held, the heroes take cover while the shield lasts), the
/// horse bar (held, the cart rushes for up to the ride's rush duration, then refills over its fill
/// duration), the TNT and turbo slots and the health box. Each shows as the player's progress allows and can be switched off by tutorials.
/// </summary>
public class HUD : MonoBehaviour
{
    private static HUD _instance;
    public static HUD Instance { get { return _instance; } }

    public HudBar coverBar;
    public HudBar horseBar;
    public HudItemSlot tntSlot;
    public HudItemSlot turboSlot;
    public ColorButton tntButton;
    public DraggingOnHeroItem turboItem;
    public DraggingOnHeroItem healthItem;

    private bool inCover;
    private float coverEmptyDuration = 1;
    private float coverFillSpeed;

    void Awake()
    {
        _instance = this;
        tntSlot.Remaining = Informations.Instance.TNTs;
        turboSlot.Remaining = Informations.Instance.Turbos;
        CoverVisible = Informations.Instance.CoverVisible;
        HorseRushVisible = Informations.Instance.HorseRushVisible;
        HealthVisible = Informations.Instance.HealthVisible || Informations.Instance.HealthTutorialDone;
        TNTVisible = Informations.Instance.TNTVisible || Informations.Instance.TNTTutorialDone;
        TurboVisible = Informations.Instance.TurboVisible || Informations.Instance.TurboTutorialDone;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
        coverBar.OnHeld += coverBar_OnHeld;
        horseBar.OnHeld += horseBar_OnHeld;
        tntButton.OnPressed += tntButton_OnPressed;
    }

    public bool CoverEnable { set { coverBar.myCollider.enabled = value; } }
    public bool CoverVisible { set { coverBar.gameObject.SetActive(value); } }
    public bool HealthVisible { set { healthItem.gameObject.SetActive(value); } }
    public bool HorseRushEnable { set { horseBar.myCollider.enabled = value; } }
    public bool HorseRushVisible { set { horseBar.gameObject.SetActive(value); } }
    public bool InCover { get { return inCover; } }
    public bool TNTEnable { set { tntButton.myCollider.enabled = value; } }
    public bool TNTVisible { get { return tntSlot.gameObject.activeSelf; } set { tntSlot.gameObject.SetActive(value); } }
    public bool TurboEnable { set { turboItem.myCollider.enabled = value; } }
    public bool TurboVisible { get { return turboSlot.gameObject.activeSelf; } set { turboSlot.gameObject.SetActive(value); } }

    public void ShowCoverBackLight() { coverBar.backLight.SetActive(true); }
    public void HideCoverBackLight() { coverBar.backLight.SetActive(false); }
    public void ShowHorseBackLight() { horseBar.backLight.SetActive(true); }
    public void HideHorseBackLight() { horseBar.backLight.SetActive(false); }

    /// <summary>
    /// Better heroes keep a full shield longer (ShieldEmptyMin to Max seconds) and refill it faster
    /// (ShieldFillMin to Max of the bar a second).
    /// </summary>
    public void SetCoverSettings()
    {
        float k = Mathf.Clamp01(UIManager.Instance.HeroesLevelAverage);
        coverEmptyDuration = Mathf.Lerp(ItemsInfo.Instance.ShieldEmptyMin, ItemsInfo.Instance.ShieldEmptyMax, k);
        coverFillSpeed = Mathf.Lerp(ItemsInfo.Instance.ShieldFillMin, ItemsInfo.Instance.ShieldFillMax, k);
    }

    void coverBar_OnHeld(bool held)
    {
        if (held == inCover || (held && coverBar.Value <= 0))
            return;
        inCover = held;
        if (held)
            HeroController.Instance.Cover();
        else
            HeroController.Instance.GetOutOfCover();
    }

    void horseBar_OnHeld(bool held)
    {
        if (!held || horseBar.Value > 0)
            Horse.Instance.Rush(held);
    }

    void tntButton_OnPressed(ColorButton button)
    {
        if (tntSlot.RequestForItem())
            TNTMarkerPool.Instance.ReleaseTNT();
    }

    void Update()
    {
        if (inCover)
        {
            coverBar.Value -= Time.deltaTime / coverEmptyDuration;
            if (coverBar.Value <= 0)
                coverBar_OnHeld(false);
        }
        else
            coverBar.Value += Time.deltaTime * coverFillSpeed;

        if (Horse.Instance.IsRunningFast)
        {
            horseBar.Value -= Time.deltaTime / Cart.Instance.Info.rushDuration;
            if (horseBar.Value <= 0)
                Horse.Instance.Rush(false);
        }
        else
            horseBar.Value += Time.deltaTime / Cart.Instance.Info.rushFillDuration;
    }
}
