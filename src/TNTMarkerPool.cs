using UnityEngine;

/// <summary>
/// The TNT barrels the TNT slot releases. A barrel lands at dropTransform, up to dropSpread to its
/// left so that barrels do not cover each other.
/// </summary>
public class TNTMarkerPool : MonoBehaviour
{
    private static TNTMarkerPool _instance;
    public static TNTMarkerPool Instance { get { return _instance; } }

    public TNTMarker[] markers;
    public Transform dropTransform;
    public float dropSpread;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// Nothing is released while every barrel of the pool is still out.
    /// </summary>
    public void ReleaseTNT()
    {
        for (int i = 0; i < markers.Length; i++)
        {
            if (!markers[i].IsActive)
            {
                markers[i].Activate(dropTransform.position + Vector3.left * Random.Range(0, dropSpread));
                GameplayController.Instance.CurrentGameplay.TNTReleased();
                return;
            }
        }
    }

    /// <summary>
    /// The first barrel that is out and can still be tapped, or null.
    /// </summary>
    public TNTMarker GetFirstActiveTNTMarkerIfAny()
    {
        for (int i = 0; i < markers.Length; i++)
        {
            if (markers[i].IsActive && !markers[i].IsExploding)
                return markers[i];
        }
        return null;
    }
}
