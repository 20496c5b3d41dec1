using UnityEngine;

/// <summary>
/// The glow behind the title of the level to play next.
/// </summary>
public class LevelIconBackLight : MonoBehaviour
{
    public Transform myTransform;
    public GameObject myGameObject;
    // "appear" grows the glow in.
    public Animation myAnimation;

    /// <summary>
    /// Puts the glow behind target, parented to it so that it slides with the map; with animate
    /// it grows in, otherwise it is there at once.
    /// </summary>
    public void Activate(Transform target, bool animate)
    {
        myTransform.SetParent(target, false);
        myTransform.localPosition = new Vector3(0, 0, 1);
        myGameObject.SetActive(true);
        if (animate)
        {
            myAnimation.Play("appear");
        }
    }
}
