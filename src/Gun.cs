/*
 * Holds a weapon's tuning values and scene references. Two editor context-menu commands fill in
 * the references and replace the BangAnimation component with a plain "Bang" marker object at the
 * same pose.
 */
using UnityEngine;

public class Gun : MonoBehaviour {

    public Transform myTransform;
    public Transform bangPlaceTransform;
    public GameObject myGameObject;
    public BangAnimation bangAnimation;
    public float bulletScale;

    public int firePower;
    public int turboPower;
    public int magazineCapacity;

    public float fireRange;
    public float turboRange;

    public Quaternion defaultRotation;

    public int level;

    [ContextMenu("Collect Info")]
    void collectinfo()
    {
        myTransform = transform;
        myGameObject = gameObject;
        defaultRotation = transform.localRotation;
        bulletScale = 1;
    }

	[ContextMenu("Fix")]
	public void fix()
	{
		// The new object is created under the bang animation to copy its pose, then moved to that
		// object's parent as a sibling. The component is then removed, and bangPlaceTransform
		// points to the marker.
		GameObject newGameObject = new GameObject ("Bang");
		newGameObject.transform.parent = bangAnimation.transform;
		newGameObject.transform.localPosition = Vector3.zero;
		newGameObject.transform.localRotation = Quaternion.identity;

		newGameObject.transform.parent = bangAnimation.transform.parent;
		DestroyImmediate (bangAnimation);
		bangPlaceTransform = newGameObject.transform;
	}
}
