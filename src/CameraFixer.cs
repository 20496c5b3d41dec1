/*
 * Fits the orthographic camera's size to a fixed width at startup.
 */
using UnityEngine;

public class CameraFixer : MonoBehaviour
{
    public Camera camera;
    public float fixedWidth;

    void Start()
    {
        camera.orthographicSize = fixedWidth / camera.aspect;
    }
}
