using UnityEngine;

/// <summary>
/// Store page of the chosen hero's upgrades: its health, reload speed, shooting speed and turbo
/// power at its level and at the next, each against the best any hero reaches (ItemsInfo's
/// maxima), and a button that buys the next level. Its contents change with the hero chosen in the
/// store.
/// </summary>
public class UpgradesSection : StoreInnerScene
{
    public ValueBar healthBar;
    public ValueBar reloadSpeedBar;
    public ValueBar shootingSpeedBar;
    public ValueBar turboPowerBar;
    public ColorButton upgradeButton;
    public PriceTag priceTag;
    public GameObject soldOutSign;

    int heroIndex;

    protected new void Start()
    {
        upgradeButton.OnPressed += upgradeButton_OnPressed;
        // The page fits the view, so it does not scroll.
        scrollArea = new Rect(0, 0, 0, 0);

        // The store then hands over its hero through SwitchCharacter.
        Loaded();
        ShowScrollPosition(Vector2.zero);
    }

    public override void SwitchCharacter(int heroIndex)
    {
        this.heroIndex = heroIndex;
        Refresh(false);
    }

    void upgradeButton_OnPressed(ColorButton button)
    {
        if (StoreController.Instance.HasCoins(priceTag.Price))
        {
            Informations.Instance.SetHeroLevel(heroIndex, Informations.Instance.GetHeroLevel(heroIndex) + 1);
            Refresh(true);
        }
    }

    /// <summary>
    /// Shows the hero's level; animate grows the bars to it, as after an upgrade. The last level
    /// is sold out and is shown against itself.
    /// </summary>
    void Refresh(bool animate)
    {
        int level = Informations.Instance.GetHeroLevel(heroIndex);
        HeroInfo[] levels = ItemsInfo.Instance.heroesInfo[heroIndex];
        HeroInfo now = levels[level];
        HeroInfo next = levels[Mathf.Min(level + 1, levels.Length - 1)];
        ItemsInfo items = ItemsInfo.Instance;
        ShowStat(healthBar, animate, level, now.health, next.health, items.MaxHealth);
        ShowStat(reloadSpeedBar, animate, level, now.reloadSpeed, next.reloadSpeed, items.MaxReloadSpeed);
        ShowStat(shootingSpeedBar, animate, level, now.shootingSpeed, next.shootingSpeed, items.MaxShootingSpeed);
        ShowStat(turboPowerBar, animate, level, now.turboPower, next.turboPower, items.MaxTurboPower);

        bool soldOut = level + 1 >= levels.Length;
        soldOutSign.SetActive(soldOut);
        if (soldOut)
        {
            upgradeButton.Deactivate();
        }
        else
        {
            upgradeButton.Activate();
            priceTag.SetPrice(PricesSettings.Instance.GetLevelPrice(heroIndex, level + 1));
        }
    }

    static void ShowStat(ValueBar bar, bool animate, int level, float thisValue, float nextValue, float maxValue)
    {
        if (animate)
            bar.UpgradeTo(level, thisValue, nextValue, maxValue, maxValue);
        else
            bar.SetValues(level, thisValue, nextValue, maxValue, maxValue);
    }
}
