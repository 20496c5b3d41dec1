/*
 * Draws a two-part selection marker in UI space: a first half that follows a selected hero and,
 * once an enemy is targeted, a second half over the enemy's head, joined by a dotted line of
 * circle sprites. Activate puts the sign in state 1, ActivateSecondHalf moves it to state 2, and
 * Update reprojects both halves each frame from gameplay-camera positions into the UI camera's
 * local space. Every instance spins by the shared static deg, which UIManager advances each frame.
 * Start builds the circle pool and then hides the object, so the sign only appears once Activate
 * is called.
 */
using UnityEngine;

public class SelectionSign : MonoBehaviour
{
    private const int CIRCLES_COUNT = 20;
    private const int CIRCLES_DISTANCE = 20;
    public GameObject myGameObject;
    public GameObject firstHalfGameObject;
    public GameObject secondHalfGameObject;
    public GameObject circleGameObject;
    public Transform firstHalfTransform;
    public Transform secondHalfTransform;
    public Transform lineTransform;
    public GameObject lineGameObject;
    public float rotationSpeed;
    public Animator animator;
    public SpriteRenderer firstHalfSprite;

    /// <summary>
    /// Rotation angle in degrees shared by all selection signs, so every sign spins in step.
    /// </summary>
    public static float deg;

    private Vector3 localPosition;

    private Hero hero;
    private Enemy enemy;

    private int state; //0=sleeping, 1==first is up, 2=second is up

    private SpriteRenderer[] circles;
    #region Interface
    public Hero Hero { get { return hero; } }
    /// <summary>
    /// Deactivate hides the object without resetting state, so this reports 0 whenever the object
    /// is inactive.
    /// </summary>
    public int State { get { return myGameObject.activeInHierarchy ? state : 0; } }
    public bool IsActive { get { return myGameObject.activeInHierarchy; } }
    #endregion

    #region Unity methods
    void Start()
    {
        circles = new SpriteRenderer[CIRCLES_COUNT];
        // Circle 0 is the sprite already in the scene; the other 19 are clones placed under the
        // same parent at 20-unit steps along local x, so circle 3 sits at x = 60.
        for (int i = 0; i < circles.Length; i++)
        {
            if (i == 0)
            {
                circles[i] = circleGameObject.GetComponent<SpriteRenderer>();
            }
            else
            {
                circles[i] = Instantiate(circleGameObject).GetComponent<SpriteRenderer>();
                var circleTransform = circles[i].transform;
                circleTransform.parent = circles[0].transform.parent;
                circleTransform.localPosition = new Vector3(i * CIRCLES_DISTANCE, 0);
            }
            circles[i].color = Color.red;
        }

        Deactivate();
    }

    /// <summary>
    /// Variant used while an item is dragged over a hero: it turns the animator back off after the
    /// plain Activate and tints the first half with the given color.
    /// </summary>
    public void Activate(Hero hero, Color color)
    {
        Activate(hero);
        animator.enabled = false;
        firstHalfSprite.color = color;
    }

    public void Activate(Hero hero)
    {
        // The position is set before the object is shown, so the first visible frame is already
        // placed over the hero.
        this.hero = hero; SetFirstSignPosition();
        enabled = true;
        animator.enabled = true;
        lineGameObject.SetActive(false);
        secondHalfGameObject.SetActive(false);
        myGameObject.SetActive(true); state = 1;
    }

    public void ActivateSecondHalf(Enemy enemy, bool putCircleOnEnemy)
    {
        this.enemy = enemy;
        secondHalfTransform.localPosition = SetSecondSignPosition();
        secondHalfGameObject.SetActive(true);
        lineGameObject.SetActive(true);
        animator.enabled = true;
        animator.SetTrigger("activate");
        state = 2;
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    //called by activating anim
    private void ActivatingAnimationDone()
    {
        Deactivate();
    }

    void Update()
    {
        // Applies in both state 1 and state 2, so the first half keeps tracking the hero while an
        // enemy is targeted.
        if (state >= 1)
        {
            SetFirstSignPosition();
            firstHalfTransform.localRotation = Quaternion.Euler(0, 0, deg);
        }
        if (state == 2)
        {
            //fix second half
            var newSecondPos = SetSecondSignPosition();
            secondHalfTransform.localPosition = newSecondPos;
            secondHalfTransform.localRotation = Quaternion.Euler(0, 0, deg);

            //fix line
            var line = secondHalfTransform.position - firstHalfTransform.position;
            // point1 lies 42 units from the first half's centre, in the direction of the second
            // half.
            float rad = Mathf.Atan2(line.y, line.x);
            float x = Mathf.Cos(rad) * 42f + firstHalfTransform.position.x;
            float y = Mathf.Sin(rad) * 42f + firstHalfTransform.position.y;
            var point1 = new Vector2(x, y);

            line = firstHalfTransform.position - secondHalfTransform.position;
            rad = Mathf.Atan2(line.y, line.x);
            // The second endpoint is built from the freshly computed local position plus the
            // parent's world position, stepping 42 units back toward the first half.
            x = Mathf.Cos(rad) * 42f + newSecondPos.x + secondHalfTransform.parent.position.x;
            y = Mathf.Sin(rad) * 42f + newSecondPos.y + secondHalfTransform.parent.position.y;
            var point2 = new Vector2(x, y);

            line = point1 - point2;
            float dist = line.magnitude;
            // line runs from point2 to point1, so adding 180 degrees turns the angle to face from
            // point1 toward point2.
            float angle = MathHelper.ToDegrees(Mathf.Atan2(line.y, line.x)) + 180;

            lineGameObject.SetActive(true);
            // Shows only enough circles to span the gap: a distance of 100 gives index 5, so
            // circles 0 through 5 are visible; 380 or more shows all 20.
            int lastCircleIndex = (int)(dist / CIRCLES_DISTANCE);
            for (int i = 0; i < circles.Length; i++)
            {
                circles[i].enabled = i <= lastCircleIndex;
            }
            // The line is anchored at point1 and rotated, so the circles, laid out along local x,
            // run toward the second half.
            lineTransform.position = new Vector3(point1.x, point1.y, lineTransform.position.z);
            lineTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }
    #endregion

    #region Private methods
    private void SetFirstSignPosition()
    {
        // The hero's world position, plus a per-hero offset indexed by heroName, is converted into
        // gameplay-camera local space and then scaled by the ratio of the UI camera's orthographic
        // size to the gameplay camera's. For example, UI size 5 over gameplay size 10 halves the
        // offset; z keeps the current local value.
        localPosition = CameraMover.Instance.GetThisPositionLocal(hero.myTransform.position + UIManager.Instance.selectionSignOffsets[(int)hero.heroName]);
        float ratio = UIManager.Instance.touchAgent.TouchingCamera.orthographicSize / CameraMover.Instance.cam.orthographicSize;
        localPosition *= ratio;
        firstHalfTransform.localPosition = new Vector3(localPosition.x, localPosition.y, firstHalfTransform.localPosition.z);
    }

    private Vector3 SetSecondSignPosition()
    {
        // Same projection as for the first half, but for the enemy's head with no offset; the
        // result is returned for the caller to assign.
        localPosition = CameraMover.Instance.GetThisPositionLocal(enemy.EnemyHeadTransform.position + new Vector3(0, 0));
        float ratio = UIManager.Instance.touchAgent.TouchingCamera.orthographicSize / CameraMover.Instance.cam.orthographicSize;
        localPosition *= ratio;
        return new Vector3(localPosition.x, localPosition.y, secondHalfTransform.localPosition.z);
    }
    #endregion
}
