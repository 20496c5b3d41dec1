using UnityEngine;

/// <summary>
/// The tutorials' pointing hand, drawn in the UI camera's space. It plays its looping "Tap" or
/// "DoubleTap" clip on a spot, or on a gameplay target it keeps following as the target and the
/// camera move.
/// </summary>
public class Hand : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;
    public Animation anim;

    private Transform target;
    private Vector3 offset;

    public bool IsActive { get { return myGameObject.activeSelf; } }

    public void Deactivate()
    {
        target = null;
        myGameObject.SetActive(false);
    }

    public void Tap(bool isUI, Vector3 position)
    {
        target = null;
        Show("Tap");
        Place(isUI, position);
    }

    public void Tap(Vector3 position)
    {
        Tap(false, position);
    }

    public void Tap(Transform target, Vector3 offset)
    {
        Follow(target, offset, "Tap");
    }

    public void DoubleTap(Transform target, Vector3 offset)
    {
        Follow(target, offset, "DoubleTap");
    }

    void Follow(Transform target, Vector3 offset, string gesture)
    {
        this.target = target;
        this.offset = offset;
        Show(gesture);
        Place(false, target.position + offset);
    }

    /// <summary>
    /// Switching gesture starts the new clip; asking again for the playing one leaves it running.
    /// </summary>
    void Show(string gesture)
    {
        myGameObject.SetActive(true);
        anim.Play(gesture);
    }

    void Place(bool isUI, Vector3 position)
    {
        if (!isUI)
            position = UIManager.Instance.cameraTransform.position + UIManager.Instance.GetPositionInUICamera(position);
        myTransform.position = new Vector3(position.x, position.y, myTransform.position.z);
    }

    void LateUpdate()
    {
        if (target != null)
            Place(false, target.position + offset);
    }
}
