using UnityEngine;

/// <summary>
/// The in-level menu for buying coins; nothing drives it yet beyond UIManager holding it.
/// </summary>
public class BuyCoinsMenu : MonoBehaviour
{
}
