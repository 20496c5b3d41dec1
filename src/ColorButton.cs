/*
 * Makes a sprite act as a tappable button. It registers its collider with a touch agent, tints the
 * sprite while pressed, and on a quick release plays the chosen sound and raises OnPressed. A
 * press counts only if it is released within 0.3 seconds and within 20 camera-space units of where
 * it started; otherwise it is cancelled silently. A static lock shared by all buttons can block
 * every button except the one whose GameObject name matches.
 */
using UnityEngine;

public class ColorButton : MonoBehaviour {
    const float TIME_lIMIT = 0.3f;
    const float MOVE_LIMIT = 20;

    public enum ButtonSoundState { Click, Back, None, CustomSound }

    public ButtonSoundState soundState;
    public AudioSource CustomSound;
    public BoxCollider2D myCollider;
    public SpriteRenderer myMesh;
    public GameObject myGameObject;
    public Color normalColor;
    public Color selectedColor;
    public TouchAgent touchAgent;
    public bool useSecondTouchAgent;
    public int tag;

    /// <summary>
    /// Shared by every ColorButton. While it is set, Touched ignores all events on buttons whose
    /// name differs from except.
    /// </summary>
    static bool locked;
    static string except;
    [ContextMenu("Collect info")]
    public void CollectInfo()
    {
        // Run from the component's context menu in the editor. It reuses an existing BoxCollider2D
        // or adds one, and always makes it a trigger.
        myCollider = GetComponent<Collider2D>() as BoxCollider2D;
        if(myCollider==null)
        {
            myCollider=gameObject.AddComponent<BoxCollider2D>();
        }
        myCollider.isTrigger = true;
        if (myMesh == null)
        {
            myMesh = GetComponent<SpriteRenderer>();
        }
        myGameObject = gameObject;
        if (myMesh != null)
        {
            normalColor = myMesh.color;
            // The pressed tint scales each colour channel by 0.89 and keeps alpha, so (1, 0.5, 0,
            // 1) becomes (0.89, 0.445, 0, 1).
            selectedColor = new Color(normalColor.r * 0.89f,
                normalColor.g * 0.89f,
                normalColor.b * 0.89f,
                normalColor.a);
        }
        else
        { normalColor = Color.white; selectedColor = new Color(0.89f, 0.89f, 0.89f, 1); }
    }
    public static void LockAllButtonsExcept(string name)
    {
        locked = true;
        except = name;
    }
    public static void UnlockAll()
    {
        locked = false;
    }
    public delegate void buttonPressed(ColorButton button);
    public event buttonPressed OnPressed;
	// Use this for initialization
	void Start () {
        if (myMesh != null)
        {
            myMesh.color = normalColor;
        }
        // A touch agent assigned in the inspector is kept. Otherwise the current scene's first or
        // second agent is taken, depending on useSecondTouchAgent.
        if (touchAgent == null)
        {
            if (SceneManager.Instance == null) return;//in _TESTS_
            if (SceneManager.Instance.CurrentScene == null)
                Debug.LogWarning("No Scene Instance, name=" + name, this);
            else
            {
                if (useSecondTouchAgent)
                    touchAgent = SceneManager.Instance.CurrentScene.secondTouchAgent;
                else touchAgent = SceneManager.Instance.CurrentScene.touchAgent;
            }

        }
        // Without an agent, the button never receives touches.
        if (touchAgent == null)
            Debug.Log(name + " touch agent null", this);
        else
            touchAgent.RegisterColliderHandler(myCollider, Touched);
	}
    bool touched;
    float touchTime;
    Vector2 firstTouch;
    void Touched(ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e)
    {
        if (locked && name != except) return;
        if (e == TouchAgent.ColliderTouchEvent.Touched)
        {
            touched = true;
            if (myMesh != null)
                myMesh.color = selectedColor;
            touchTime = Time.time;
            firstTouch = f.CamSpacePos;
            if (GameplayController.Instance != null)
                GameplayController.Instance.SomethingTouched();
        }
        // The limits are checked before Exited and Detouched. A release at 0.35 s, or one 25 units
        // from the start point, only resets the tint and never fires OnPressed.
        if (touched)
        {
            if (Time.time - touchTime > TIME_lIMIT || (f.CamSpacePos-firstTouch).magnitude>MOVE_LIMIT)
            {
                if (myMesh != null)
                    myMesh.color = normalColor;
                touched = false;
                return;
            }
			// Sliding off the collider cancels the press without firing.
			if (e == TouchAgent.ColliderTouchEvent.Exited) {
                    touched = false;
                    if (myMesh != null)
                        myMesh.color = normalColor;
			}
			if (e == TouchAgent.ColliderTouchEvent.Detouched) {
                    touched = false;
                    if (myMesh != null)
                        myMesh.color = normalColor;
                // Click and Back go through GameController. CustomSound plays only when an
                // AudioSource is assigned.
                switch (soundState)
                {
                    case ButtonSoundState.None:
                        break;
                    case ButtonSoundState.Click:
                        GameController.Instance.PlayClickSound();
                        break;
                    case ButtonSoundState.Back:
                        GameController.Instance.PlayBackSound();
                        break;
                    case ButtonSoundState.CustomSound:
                            if (CustomSound != null)
                                CustomSound.Play();
                        break;
                }
                
                if (OnPressed != null)
                    OnPressed(this);
			}
		}
    }

    /// <summary>
    /// Select and Deselect expect myMesh to be assigned; the other members check it for null first.
    /// </summary>
    public void Select()
    {
        myMesh.color = selectedColor;
    }
    public void Deselect()
    {
        myMesh.color = normalColor;
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    public void Activate()
    {
        myGameObject.SetActive(true);
        // Clearing touched stops a press that began before the button was hidden from completing
        // after it is shown again.
        touched = false;
        if (myMesh != null)
            myMesh.color = normalColor;
    }

    public bool IsActive
    {
        get{ return myGameObject.activeInHierarchy; }
    }

    //call this method if you want to ignore current touch and also this button not received pressed
    public void DonotAcceptThisTouch()
    {
        touched = false;
        if (myMesh != null)
            myMesh.color = normalColor;
    }
}
