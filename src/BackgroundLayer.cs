using UnityEngine;

/// <summary>
/// One layer of scenery scrolling by as the cart runs: layerAmount times the cart's speed, 1 for the
/// ground and less for what is far away. The art repeats every width units.
/// </summary>
public class BackgroundLayer : MonoBehaviour
{
    public float layerAmount;
    public float width;
    public Transform myTransform;

    void Update()
    {
        if (Cart.Instance == null)
            return;
        Vector3 position = myTransform.localPosition;
        position.x -= Cart.Instance.CurrentSpeed * layerAmount * Time.deltaTime;
        if (position.x <= -width)
            position.x += width;
        myTransform.localPosition = position;
    }
}
