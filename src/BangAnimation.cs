/*
 * Plays a one-shot effect at a fixed pose relative to its original parent, then detaches it so the
 * effect stays put in world space while the parent moves on. Start records the local pose and
 * hides the object; each Play restores that pose under the parent, optionally turns it 180
 * degrees, unparents it, flattens z, shows it and picks an animator state. AnimationFinished hides
 * it again.
 */
using UnityEngine;

public class BangAnimation : MonoBehaviour {

    public GameObject myGameObject;
    public Animator animator;
    public Transform myTransform;

    /// <summary>
    /// Captured in Start because Play detaches the transform, so later plays need this to find
    /// their anchor again.
    /// </summary>
    private Transform parentTransform;

    private Quaternion defaultRotation;
    private Vector3 defaultPosition;
    private Vector3 defaultScale;

    /// <summary>
    /// Set through SetIndex and used by the Play overloads that take no index.
    /// </summary>
    private int index;
    public bool reverse;

    public bool IsActive
    {
        get
        {
            return myGameObject.activeInHierarchy;
        }
    }

    void Start()
    {
        parentTransform = myTransform.parent;

        defaultRotation = myTransform.localRotation;
        defaultPosition = myTransform.localPosition;
        defaultScale = myTransform.localScale;

        myGameObject.SetActive(false);
    }

    void AnimationFinished()
    {
        myGameObject.SetActive(false);
    }

    public void SetIndex(int n)
    {
        index = n;
    }

    public void Play()
    {
        Play(1f, index);
    }

    public void Play(float scale)
    {
        Play(scale, index);
    }

    public void Play(float scale, int index)
    {
        Play(scale, index, 1f);
    }

    public void Play(float scale, int index, float speed)
    {
        // Deactivating before reactivating lets the Animator start again from its entry state when
        // the object is reactivated.
        if(IsActive)
        {
            myGameObject.SetActive(false);
        }

        myTransform.localScale = new Vector3(scale, scale, scale);
        myTransform.parent = parentTransform;

        myTransform.localPosition = defaultPosition;
        if (reverse) myTransform.localRotation = defaultRotation * Quaternion.AngleAxis(180, Vector3.up);
        else myTransform.localRotation = defaultRotation;
        myTransform.localScale = defaultScale;

        // Unparenting after placing keeps the world pose; with no parent, localPosition is the
        // world position, so the next line puts the effect on the z = 0 plane.
        myTransform.parent = null;
        myTransform.localPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, 0);

        myGameObject.SetActive(true);

        animator.speed = speed;
        // Indices 0 to 4, and any negative index, give 1; 5 and above give 5.
        int animationIndex = index < 5 ? 1 : 5;
        animator.SetInteger("shot", animationIndex);
    }
}
