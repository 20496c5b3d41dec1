using UnityEngine;

/// <summary>
/// Settings the whole game shares: times, the ad spacing and the addresses the free-coin tasks
/// open.
/// </summary>
public class GeneralSettings : MonoBehaviour
{
    private static GeneralSettings _instance;
    public static GeneralSettings Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Seconds that must pass between two ads.
    /// </summary>
    public float AdDelay;
    /// <summary>
    /// Longest time in seconds between the two taps of a double tap.
    /// </summary>
    public float DoubleTapTime;
    /// <summary>
    /// Seconds an enemy's attack sign shows before the attack lands.
    /// </summary>
    public float enemyAttackAlertTime;
    public string instagramUrl;
    public string storeUrl;
    public string telegramUrl;
    public string visitOurGamesUrl;

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// The number with a comma between each group of three digits, e.g. 12500 gives "12,500".
    /// </summary>
    public static string GetNumberWithCommas(int number)
    {
        return number.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }
}
