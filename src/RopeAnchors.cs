using UnityEngine;

/// <summary>
/// Stretches the rein from the horse's anchor to the hand of the cowboy who holds it.
/// </summary>
public class RopeAnchors : MonoBehaviour
{
    public Transform cowboyHand;
    public Transform horseAnchor;
    public Transform rope;

    void LateUpdate()
    {
        if (cowboyHand == null)
            return;
        Vector3 from = horseAnchor.position;
        Vector3 to = cowboyHand.position;
        rope.position = new Vector3((from.x + to.x) / 2, (from.y + to.y) / 2, rope.position.z);
        rope.rotation = Quaternion.AngleAxis(MathHelper.GetDegrees(from, to), Vector3.forward);
        rope.localScale = new Vector3(new Vector2(to.x - from.x, to.y - from.y).magnitude, 1, 1);
    }
}
