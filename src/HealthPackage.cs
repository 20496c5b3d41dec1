using UnityEngine;

/// <summary>
/// The health boxes, counted in Informations.HealthAidBoxes. A box dragged onto a hero heals him
/// fully; with none left, the coin request window offers one.
/// </summary>
public class HealthPackage : MonoBehaviour
{
    private static HealthPackage _instance;
    public static HealthPackage Instance { get { return _instance; } }

    public TextMesh countText;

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
        // No lesson hands out health boxes, so the first level gives the default count, as the
        // TNT and turbo lessons do when they end.
        if (!Informations.Instance.HealthTutorialDone)
        {
            Informations.Instance.HealthAidBoxes = GameplaySettings.Instance.defaultHealthBox;
            Informations.Instance.HealthTutorialDone = true;
        }
        ShowCount();
    }

    /// <summary>
    /// True when a box was taken for the hero.
    /// </summary>
    public bool HealthRequest(Hero hero)
    {
        if (Informations.Instance.HealthAidBoxes > 0)
        {
            Informations.Instance.HealthAidBoxes--;
            ShowCount();
            return true;
        }
        GameplayController.Instance.CurrentGameplay.TryToBuyHealthBox();
        CoinRequestWindow.Instance.Activate(CoinRequestWindowItem.HealthBox, BoxBought);
        return false;
    }

    void BoxBought()
    {
        Informations.Instance.HealthAidBoxes++;
        ShowCount();
    }

    void ShowCount()
    {
        countText.text = Informations.Instance.HealthAidBoxes.ToString();
    }
}
