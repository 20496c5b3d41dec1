using UnityEngine;

/// <summary>
/// The gameplay camera. Back, it watches the enemies chasing the cart; forward, it looks ahead of
/// the cart, zoomed as GameplaySettings says. The enemies' area is fixed to the back view as built:
/// position 0 is its left edge and 1 is enemyAreaEnd, just behind the cart.
/// </summary>
public class CameraMover : MonoBehaviour
{
    private static CameraMover _instance;
    public static CameraMover Instance { get { return _instance; } }

    public Camera cam;
    public Rect cameraBounds;
    public Transform myTransform;
    public Transform enemyAreaEnd;
    public float forwardDistance;

    private Vector3 backPosition;
    private float backSize;
    private Vector3 from;
    private Vector3 to;
    private float fromSize;
    private float toSize;
    private float moveTime;
    private bool moving;
    private bool isBack = true;

    void Awake()
    {
        _instance = this;
        backPosition = myTransform.position;
        backSize = cam.orthographicSize;
        Refresh();
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public float AppearingEnemyX { get { return backPosition.x - backSize * cam.aspect; } }
    public float FirstEnemyAreaX { get { return AppearingEnemyX; } }
    public float EnemyAreaLength { get { return enemyAreaEnd.position.x - FirstEnemyAreaX; } }
    public bool CameraIsBack { get { return isBack; } }

    /// <summary>
    /// Where a world point is, seen from the camera's centre.
    /// </summary>
    public Vector3 GetThisPositionLocal(Vector3 worldPos)
    {
        return worldPos - myTransform.position;
    }

    public void Refresh()
    {
        float halfHeight = cam.orthographicSize;
        float halfWidth = cam.aspect * halfHeight;
        cameraBounds = new Rect(myTransform.position.x - halfWidth, myTransform.position.y - halfHeight, halfWidth * 2, halfHeight * 2);
    }

    public void Move(bool back)
    {
        isBack = back;
        from = myTransform.position;
        to = back ? backPosition : backPosition + new Vector3(forwardDistance, 0);
        fromSize = cam.orthographicSize;
        toSize = backSize * (back ? GameplaySettings.Instance.ZoomAmount : GameplaySettings.Instance.ForwardZoomAmount);
        moveTime = 0;
        moving = true;
    }

    // Real time, so the move keeps its pace in slow motion.
    void Update()
    {
        if (!moving)
            return;
        moveTime += Time.unscaledDeltaTime;
        float t = Mathf.Clamp01(moveTime / GameplaySettings.Instance.zoomDuration);
        myTransform.position = Vector3.Lerp(from, to, t);
        cam.orthographicSize = Mathf.Lerp(fromSize, toSize, t);
        moving = t < 1;
        Refresh();
    }
}
