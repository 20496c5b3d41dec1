/*
 * Swings a hand toward each released touch and lights an arc of trail sprites sized by how far the
 * swing turned, then hides them one at a time. The touch callback computes the new angle and turns
 * the hand to face away from the touch point. ShowTrails then picks the top or bottom sprite set
 * and how many to light. Update is enabled only while trails are lit and hides one sprite per
 * duration step. SetTrails is an editor context-menu action that lays the sprites out on arcs
 * around the two arm points.
 */
using UnityEngine;

public class TheDark : MonoBehaviour
{

    public TouchAgent touchAgent;
    public BodyPart head;
    public BodyPart hand;
    public Renderer r;
    public Transform armPointTop;
    public Transform armPointBottom;
    public SpriteRenderer[] topTrails;
    public SpriteRenderer[] bottomTrails;
    public float duration;

    public float trailDegrees;

    /// <summary>
    /// degrees is the angle from the hand to the last released touch; lastDegree is the previous
    /// one, starting at the hand's default angle.
    /// </summary>
    private float degrees;
    private float lastDegree;

    SpriteRenderer[] litTrails;

    [ContextMenu("Set")]
    void SetTrails()
    {
        // The radius is the XY distance from armPointTop to the first top trail before the array
        // is refreshed from its children, so that sprite's placement sets the radius for both
        // arcs.
        Vector3 diff = armPointTop.position - topTrails[0].transform.position;
        diff.z = 0;
        float magnitude = diff.magnitude;


        topTrails = armPointTop.GetComponentsInChildren<SpriteRenderer>();

        Debug.Log("top trailes="+topTrails.Length);


        for (int i = 0; i < topTrails.Length; i++)
        {

            // Sprite i sits at i times trailDegrees around the arm point and is rotated 10 degrees
            // less: with trailDegrees 15, sprite 2 sits at 30 and is rotated 20. The bottom arc
            // mirrors this with negative angles and a 12-degree offset.
            float degree = i * trailDegrees;

            topTrails[i].transform.localRotation = Quaternion.AngleAxis(degree - 10f, Vector3.forward);

            float x = Mathf.Cos(MathHelper.ToRadians(degree)) * magnitude + armPointTop.position.x;
            float y = Mathf.Sin(MathHelper.ToRadians(degree)) * magnitude + armPointTop.position.y;
            
            topTrails[i].transform.position = new Vector3(x,y,topTrails[i].transform.position.z);
            
            topTrails[i].name = "Top Trail Sprite " + (i + 1);
        }

        bottomTrails = armPointBottom.GetComponentsInChildren<SpriteRenderer>();

        for (int i = 0; i < bottomTrails.Length; i++)
        {
            float degree = i * trailDegrees;

            bottomTrails[i].transform.localRotation = Quaternion.AngleAxis(-degree-12, Vector3.forward);

            float x = Mathf.Cos(MathHelper.ToRadians(-degree)) * magnitude + armPointBottom.position.x;
            float y = Mathf.Sin(MathHelper.ToRadians(-degree)) * magnitude + armPointBottom.position.y;

            bottomTrails[i].transform.position = new Vector3(x, y, bottomTrails[i].transform.position.z);

            bottomTrails[i].name = "Bottom Trail Sprite " + (i + 1);
        }
    }

    void Start()
    {

        touchAgent.OnTouchEvent += touchAgent_OnTouchEvent;
        // Starting disabled keeps Update idle until the first swing lights trails.
        enabled = false;
        for (int i = 0; i < topTrails.Length; i++)
        {
            topTrails[i].GetComponent<Renderer>().enabled = false;
        }
        for (int i = 0; i < bottomTrails.Length; i++)
        {
            bottomTrails[i].GetComponent<Renderer>().enabled = false;
        }
        lastDegree = hand.DefaultAngle;
    }

    void touchAgent_OnTouchEvent(ref TouchAgent.FingerTracker f, TouchAgent.TouchEvent e)
    {
        if (e == TouchAgent.TouchEvent.Detouched)
        {
            Vector2 touchPoint = f.CamSpacePos;

            degrees = MathHelper.GetDegrees(hand.myTransform.position, touchPoint);

            // Adding 180 makes the hand face the direction opposite the touch point as seen from
            // the hand.
            hand.RotateTo(degrees + 180, 0.01f);

            ShowTrails(lastDegree,degrees);
            lastDegree = degrees;
        }
    }

    int lastTrailIndex;

    private void ShowTrails(float lastDegree,float degrees)
    {
        float deltaDegree = lastDegree - degrees;

        // Trails still fading from the last swing go off first; Update had lit
        // litTrails[0..lastTrailIndex] left.
        for (int i = 0; enabled && i <= lastTrailIndex; i++)
            litTrails[i].GetComponent<Renderer>().enabled = false;
        
        // A swing from 80 to 30 with trailDegrees 10 gives a delta of 50, so index 5 and sprites 0
        // to 4 are lit; the index is capped at the top set's count minus one. A falling angle uses
        // the bottom set.
        lastTrailIndex = (int)Mathf.Min(Mathf.Abs(deltaDegree / trailDegrees), topTrails.Length - 1);

        

        if (lastDegree > degrees)
        {
            litTrails = bottomTrails;
        }
        else
        {
            litTrails = topTrails;
        }

        for (int i = 0; i < lastTrailIndex; i++)
        {
            litTrails[i].GetComponent<Renderer>().enabled = true;
        }

        time = 0;
        enabled = true;
    }

    float time;

    void Update()
    {
        time += Time.deltaTime;
        // With duration 0.1 and a long frame bringing time to 0.25, n is 2 and two sprites are
        // hidden; time then resets to 0, dropping the leftover 0.05. When the index passes 0, the
        // component disables itself.
        if (time >= duration)
        {
            int n = (int)(time / duration);
            for (int i = 0; i < n; i++)
            {
                // Hides one sprite per elapsed duration step, from lastTrailIndex down to index 0.
                litTrails[lastTrailIndex].GetComponent<Renderer>().enabled = false;
                lastTrailIndex--;
                if (lastTrailIndex == -1)
                {
                    enabled = false;
                    break;
                }
            }
            time = 0;
        }

    }
}
