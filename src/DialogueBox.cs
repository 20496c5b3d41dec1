using UnityEngine;
using SytaVel;

/// <summary>
/// The tutorials' speech box, drawn in the UI camera's space. The root stays where SetPosition put
/// it and the box hangs from it by its anchor; tapping the box skips it as its skip state says.
/// </summary>
public class DialogueBox : MonoBehaviour
{
    public delegate void skipDelegate();
    public event DialogueBox.skipDelegate OnSkip;

    public Transform myTransform;
    public GameObject boxGameObject;
    public Transform boxTransform;
    /// <summary>
    /// The box's tappable area; its size is the box's size, which the anchor offsets by. It is off
    /// while the box waits, so the box does not stand in the way of the action it asks for.
    /// </summary>
    public BoxCollider2D myCollider;
    public TextLocalizer text;
    /// <summary>
    /// The "tap to continue" mark, shown only while a tap closes the box.
    /// </summary>
    public GameObject skipSign;
    public TouchAgent touchAgent;

    private DialogBoxSkipState skipState;
    private bool touched;

    void Start()
    {
        touchAgent.RegisterColliderHandler(myCollider, Touched);
    }

    public void Activate(string text)
    {
        Activate(text, DialogBoxSkipState.CloseOnSkip);
    }

    public void Activate(string text, DialogBoxSkipState skipState)
    {
        this.text.SetText(text);
        this.skipState = skipState;
        touched = false;
        boxGameObject.SetActive(true);
        myCollider.enabled = skipState != DialogBoxSkipState.Waiting;
        skipSign.SetActive(myCollider.enabled);
    }

    /// <summary>
    /// The box stays until the step it tells of is done elsewhere; it takes no tap.
    /// </summary>
    public void WaitForAnAction()
    {
        skipState = DialogBoxSkipState.Waiting;
        myCollider.enabled = false;
        skipSign.SetActive(false);
    }

    public void Deactivate()
    {
        boxGameObject.SetActive(false);
    }

    /// <summary>
    /// UI positions are in the UI camera's space already; the others are gameplay positions and
    /// are carried over to the UI camera.
    /// </summary>
    public void SetPosition(AnchorPoint anchor, Vector3 position, bool isUI)
    {
        if (!isUI)
            position = UIManager.Instance.cameraTransform.position + UIManager.Instance.GetPositionInUICamera(position);
        myTransform.position = new Vector3(position.x, position.y, myTransform.position.z);

        // The anchor is the box's point that sits on the position, so the box hangs away from it.
        float x = 0, y = 0;
        switch (anchor)
        {
            case AnchorPoint.TopLeft:
            case AnchorPoint.MiddleLeft:
            case AnchorPoint.BottomLeft: x = 1;
                break;
            case AnchorPoint.TopRight:
            case AnchorPoint.MiddleRight:
            case AnchorPoint.BottomRight: x = -1;
                break;
        }
        switch (anchor)
        {
            case AnchorPoint.TopLeft:
            case AnchorPoint.TopCenter:
            case AnchorPoint.TopRight: y = -1;
                break;
            case AnchorPoint.BottomLeft:
            case AnchorPoint.BottomCenter:
            case AnchorPoint.BottomRight: y = 1;
                break;
        }
        boxTransform.localPosition = new Vector3(x * myCollider.size.x / 2, y * myCollider.size.y / 2, boxTransform.localPosition.z);
    }

    public void SetPosition(AnchorPoint anchor, Vector3 position)
    {
        SetPosition(anchor, position, false);
    }

    /// <summary>
    /// A tap is a touch that began on the box and lifts on it.
    /// </summary>
    void Touched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
    {
        if (e == TouchAgent.ColliderTouchEvent.Touched)
            touched = true;
        else if (e == TouchAgent.ColliderTouchEvent.Exited)
            touched = false;
        else if (e == TouchAgent.ColliderTouchEvent.Detouched && touched)
        {
            touched = false;
            Skip();
        }
    }

    /// <summary>
    /// Closes before telling OnSkip, so the box the next step opens stays open.
    /// </summary>
    void Skip()
    {
        Deactivate();
        if (skipState == DialogBoxSkipState.CloseOnSkip && OnSkip != null)
            OnSkip();
    }
}
