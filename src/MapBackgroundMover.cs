using UnityEngine;

/// <summary>
/// Drifts the sky behind a map sideways, wrapping it around every wrapWidth. Fast pushes it the way
/// the map slides; the push fades back to the drift over fastDuration.
/// </summary>
public class MapBackgroundMover : MonoBehaviour
{
    public Transform myTransform;
    public float speed;
    public float fastSpeed;
    public float fastDuration;
    public float wrapWidth;

    float startX;
    float offset;
    float push;

    void Start()
    {
        startX = myTransform.localPosition.x;
    }

    public void Fast(bool toRight)
    {
        push = toRight ? fastSpeed : -fastSpeed;
    }

    void Update()
    {
        // The offset stays within half a wrap either side of where the sky started.
        offset = Mathf.Repeat(offset + (speed + push) * Time.deltaTime + wrapWidth / 2, wrapWidth) - wrapWidth / 2;
        push = Mathf.MoveTowards(push, 0, fastSpeed / fastDuration * Time.deltaTime);

        Vector3 pos = myTransform.localPosition;
        pos.x = startX + offset;
        myTransform.localPosition = pos;
    }
}
