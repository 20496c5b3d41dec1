/*
 * Keeps Inspector-set camera zoom values and default TNT, turbo and health box counts, reached by
 * other code through a static instance.
 */
using UnityEngine;

public class GameplaySettings : MonoBehaviour {
    static GameplaySettings _instance;

	public float ZoomAmount;
	public float ForwardZoomAmount;
	public float zoomDuration;

    public int defaultTNT;
    public int defaultTurbo;
    public int defaultHealthBox;

	void Awake()
	{
	    _instance = this;
	}
	
	void OnDestroy()
	{
	    _instance = null;
	}


    public static GameplaySettings Instance { get { return _instance; } }
}
