using UnityEngine;

/// <summary>
/// Calculates the dimensions of the camera. something that cameras themselves don't provide... Why??
/// </summary>
public class CameraInfo : MonoBehaviour
{
    public Camera cam;
    public Transform cameraTransform;
    private float halfWidth, halfHeight;
    private float width, height;

    public Rect CameraBounds { get { return new Rect(cameraTransform.position.x - halfWidth, cameraTransform.position.y - halfHeight, width, height); } }

    void Awake()
    {
        GenerateInfo();
    }

    /// <summary>
    /// Must be re-run if orthographicSize or aspect change, or the bounds go stale.
    /// </summary>
    public void GenerateInfo()
    {
        //calculate info
        halfHeight = cam.orthographicSize;
        // Size 5 with aspect 1.6 gives a 16 by 10 view.
        halfWidth = cam.aspect * halfHeight;
        width = halfWidth * 2;
        height = halfHeight * 2;
    }
}
