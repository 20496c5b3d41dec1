using UnityEngine;

/// <summary>
/// A world's scenery behind the gameplay: its scrolling layers, the ground the enemies run on, and
/// the cemetery where heroes who fell off the cart are left.
/// </summary>
public class BackgroundManager : MonoBehaviour
{
    private static BackgroundManager _instance;
    public static BackgroundManager Instance { get { return _instance; } }

    public Transform cemeteryTransform;
    public BackgroundLayer groundLayer;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }
}
