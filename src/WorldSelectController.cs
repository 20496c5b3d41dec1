/*
 * Runs the world carousel, where world icons lie in a row inside allWorldsTransform and the row is
 * slid so the selected world sits at its origin. Start picks the world to show from saved progress
 * and fills every icon's counts. When Advance is set for a freshly reached world, Start animates
 * over from the previous world with input and HUD hidden. Drags move the row directly; on release
 * a target is picked and GoTo starts a timed tween that Update runs, rescaling icons each frame.
 * The Next button opens a world only if it is among the first two and open.
 */
using SytaVel;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class WorldSelectController : Scene
{
    static WorldSelectController _instance = null;
    // accessors:
    public static WorldSelectController Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public RectTransform allWorldsTransform;
    public WorldIcon[] worlds;

    public Sprite[] worldSprites;

    public TouchPad touchPad;

    public MapBackgroundMover skyMover;

    public GameObject hudGameObject;
    public GameObject blackLinesGameObject;

    public float advanceStartDelay;

    public float advanceDuration;

    /// <summary>
    /// Drag direction state: direction holds the sign of the first nonzero drag and drops to 0 if
    /// the finger later reverses.
    /// </summary>
    bool isDirectionSetForFirstTime;
    float defaultPos;
    float startPos;
    bool dragging;
    int worldIndex;
    int direction;

    bool isMoving;
    /// <summary>
    /// Gap between the first two icons, used as the spacing for clamping and scaling.
    /// </summary>
    float distanceBetween;

    /// <summary>
    /// Drag limits: the row can go half a gap past the first world on one side and half a gap past
    /// the last world on the other.
    /// </summary>
    float minX;
    float maxX;

    /// <summary>
    /// Tween state that GoTo writes and Update advances while isMoving is set.
    /// </summary>
    float moveTime;
    float moveDuration;

    float xStart, xEnd;

    /// <summary>
    /// Static, so it keeps its value across scene loads. Start clears it only when it plays the
    /// advance.
    /// </summary>
    public static bool Advance;

    bool isAdvancing;

    int SelectedItemIndex
    {
        get { return selectedItemIndex; }
        // The setter stops the chosen icon's animation and restarts every other icon's animation.
        set
        {
            selectedItemIndex = value;

            for (int i = 0; i < worlds.Length; i++)
            {
                if (i == selectedItemIndex)
                {
                    worlds[i].StopMoving();
                }
                else
                {
                    worlds[i].StartMoving();
                }
            }
        }
    }

    protected override void Start()
    {
        base.Start();

        int cameFromWorldIndex = 0;
        // Picks the highest world whose first level is done, or 0 if none is.
        for (int i = GameController.Instance.worlds.Length - 1; i >= 0; i--)
        {
            if (Informations.Instance.IsLevelDone(i, 0))
            {
                cameFromWorldIndex = i;
                break;
            }
        }

        // If that world is fully done and another world follows, the next world is shown instead.
        // For example, if worlds 0 and 1 have their first level done and world 1's last level is
        // done, the result is 2 when more worlds exist.
        if (Informations.Instance.IsLevelDone(cameFromWorldIndex, GameController.Instance.worlds[cameFromWorldIndex].levels.Length - 1) && cameFromWorldIndex < GameController.Instance.worlds.Length - 1)
        {
            cameFromWorldIndex++;
        }

        CoinsBoard.Instance.Reset();
        CoinsBoard.Instance.State = CoinsBoardState.All;

        touchPad.OnTouch += new TouchPad.touchDelegate(touchPad_OnTouch);

        distanceBetween = worlds[1].myTransform.anchoredPosition.x - worlds[0].myTransform.anchoredPosition.x;
        minX = (distanceBetween / 2);
        maxX = -worlds[worlds.Length - 1].myTransform.anchoredPosition.x - (distanceBetween / 2);

        // Negating the icon's x centers that world in the row's parent.
        allWorldsTransform.anchoredPosition = new Vector2(-worlds[cameFromWorldIndex].myTransform.anchoredPosition.x, allWorldsTransform.anchoredPosition.y);
        SelectedItemIndex = cameFromWorldIndex;

        int locStartIndex = (int)Strings.World_1_Title;

        for (int i = 0; i < worlds.Length; i++)
        {
            int levelCount = 0, passedLevels = 0, stars = 0, totalStars = 0;
            for (int j = 0; j < GameController.Instance.worlds[i].levels.Length; j++)
            {
                levelCount++;
                // Each level is worth 3 stars.
                totalStars += 3;
                stars += GameController.Instance.worlds[i].levels[j].Stars;

                if (GameController.Instance.worlds[i].levels[j].IsDone())
                    passedLevels++;
            }

            // The world index doubles as the animator delay in seconds. World 0 animates at once,
            // and each later world starts one second after the one before it.
            worlds[i].Setup((Strings)(locStartIndex + i), passedLevels, levelCount, stars, totalStars, worldSprites[i], i);
        }

        //this make it smoother
        SetIconScales();

        bool firstLevelPassed = false;
        if (GameController.Instance.worlds[cameFromWorldIndex].levels != null && GameController.Instance.worlds[cameFromWorldIndex].levels.Length > 0)
        {
            firstLevelPassed = GameController.Instance.worlds[cameFromWorldIndex].levels[0].IsDone();
        }

        // The advance plays only for a world past the first whose first level is still unfinished.
        if (Advance && cameFromWorldIndex > 0 && !firstLevelPassed)
        {
            Advance = false;
            StartCoroutine(AdvanceOperation(cameFromWorldIndex));
        }
        else
        {
            hudGameObject.SetActive(true);
            blackLinesGameObject.SetActive(false);
        }
    }

    IEnumerator AdvanceOperation(int defaultWorldSelected)
    {
        allWorldsTransform.anchoredPosition = new Vector2(-worlds[defaultWorldSelected - 1].myTransform.anchoredPosition.x, allWorldsTransform.anchoredPosition.y);
        // Starts on the previous world, then after advanceStartDelay glides to the new one over
        // advanceDuration.
        SelectedItemIndex = defaultWorldSelected - 1;
        SetIconScales();

        touchPad.enabled = false;
        hudGameObject.SetActive(false);
        blackLinesGameObject.SetActive(true);

        yield return new WaitForSeconds(advanceStartDelay);

        isAdvancing = true;
        GoTo(defaultWorldSelected);
        // Assigns the backing field directly, so the icons' stop and start animations are not
        // updated for this change.
        selectedItemIndex = defaultWorldSelected;
    }

    void touchPad_OnTouch(Vector2 position, TouchEvent touchEvent)
    {
        if (touchEvent == TouchEvent.Touched)
        {
            startPos = position.x;
            defaultPos = allWorldsTransform.anchoredPosition.x;
            direction = 0;
            isDirectionSetForFirstTime = false;
            isMoving = false;
            dragging = true;
        }

        if (dragging && touchEvent == TouchEvent.Moved)
        {
            float dif = (position.x - startPos);
            float newPos = defaultPos + dif;
            // The clamp argument order is (value, min, max) and maxX is the more negative bound,
            // so the row can overscroll half a gap at each end.
            newPos = Mathf.Clamp(newPos, maxX, minX);

            allWorldsTransform.anchoredPosition = new Vector2(newPos, allWorldsTransform.anchoredPosition.y);

            if (!isDirectionSetForFirstTime)
            {
                if (dif != 0)
                {
                    direction = dif > 0 ? 1 : -1;
                    isDirectionSetForFirstTime = true;
                }
            }
            else
            {
                if (dif != 0)
                {
                    int theDirection = dif > 0 ? 1 : -1;
                    if (theDirection != direction)
                    {
                        direction = 0;
                    }
                }
            }

            SetIconScales();
        }

        if (dragging && touchEvent == TouchEvent.Detouched)
        {
            // With no consistent direction, the row snaps to the world whose x is closest to the
            // row's absolute offset.
            if (direction == 0)
            {
                float min = float.MaxValue;
                int minIndex = -1;

                for (int i = 0; i < worlds.Length; i++)
                {
                    float distance = Mathf.Abs(Mathf.Abs(allWorldsTransform.anchoredPosition.x) - worlds[i].myTransform.anchoredPosition.x);
                    if (distance < min)
                    {
                        min = distance;
                        minIndex = i;
                    }
                }

                SelectedItemIndex = minIndex;
                GoTo(minIndex);
            }
            else
            {
                // A rightward drag (direction 1) steps to the previous world and a leftward drag
                // to the next. Past either end, the row returns to the current world.
                int tempIndex = SelectedItemIndex + (direction * -1);
                if (tempIndex >= 0 && tempIndex < worlds.Length)
                {
                    SelectedItemIndex = tempIndex;
                    GoTo(tempIndex);
                }
                else
                {
                    GoTo(SelectedItemIndex);
                }
            }
        }
    }

    void GoTo(int targetIndex)
    {
        moveTime = 0;
        // Regular moves last 0.2 s; while isAdvancing, Update uses advanceDuration instead.
        moveDuration = 0.2f;
        xStart = allWorldsTransform.anchoredPosition.x;
        xEnd = -worlds[targetIndex].myTransform.anchoredPosition.x;

        isMoving = true;
    }

    void SetIconScales()
    {
        for (int i = 0; i < worlds.Length; i++)
        {
            float differenceX = Mathf.Abs(worlds[i].myTransform.anchoredPosition.x - Mathf.Abs(allWorldsTransform.anchoredPosition.x));
            // Scale is 1 for the centered icon and drops by 1 per gap. With a 400 gap, an icon 100
            // away gets 0.75.
            float scale = 1 - (differenceX / distanceBetween);
            worlds[i].SetScale(scale);
        }
    }

    /// <summary>
    /// Backing field of SelectedItemIndex.
    /// </summary>
    int selectedItemIndex;

    void Update()
    {
        if (isMoving)
        {
            moveTime += Time.deltaTime;

            // Progress is linear. At 1 the row lands exactly on xEnd, and after an advance, touch,
            // HUD and black lines are restored.
            float progress = moveTime / ((isAdvancing) ? advanceDuration : moveDuration);

            float x = 0;

            if (progress >= 1.0f)
            {
                x = xEnd;
                isMoving = false;

                if (isAdvancing)
                {
                    isAdvancing = false;
                    touchPad.enabled = true;
                    hudGameObject.SetActive(true);
                    blackLinesGameObject.SetActive(false);
                }
            }
            else
            {
                x = Mathf.Lerp(xStart, xEnd, progress);
            }

            allWorldsTransform.anchoredPosition = new Vector2(x, allWorldsTransform.anchoredPosition.y);
            SetIconScales();
        }
    }

    public void nextButton_Click()
    {
        GameController.Instance.PlayClickSound();

        // Only the first two worlds can be entered; higher indices show the coming soon message.
        if (SelectedItemIndex > 1)
        {
            Common.Instance.messageBox.ShowMessage(Localization.GetText(Strings.Under_construction_Comming_Soon));
            return;
        }

        if (Informations.Instance.IsThisWorldOpen(SelectedItemIndex))
        {
            GameController.Instance.SetWorldIndex(SelectedItemIndex);
            SceneManager.Instance.LoadScene(SceneType.LevelsMap);
        }

        else
        {
            Common.Instance.messageBox.ShowMessage(Localization.GetText(Strings.ThisWorldIsBeyondYourReach));
        }
    }


    public override void BackButton_Click()
    {
        GameController.Instance.PlayBackSound();
        SceneManager.Instance.LoadScene(SceneType.TitleMenu);
    }
}
