/*
 * Runs the level map of the current world, with level icons spaced half a screen apart and the
 * container slid so one level is centered at a time. Start finds the current level (the first
 * unfinished one) and sets every icon's state. On return from gameplay after finishing the level
 * just before it, Start replays the unlock through BreakLockAfter. Horizontal drags either preview
 * an offset or step currentLevelIndex through Left and Right, which tween with moveTo. A press
 * loads gameplay only for the level in view; currentLevelIndex is shared by the touch, press and
 * coroutine paths.
 */
using SytaVel;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MapController : Scene
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null while no map scene is loaded.
    /// </summary>
    static MapController _instance;
    // accessors:
    public static MapController Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// Static, so it keeps its value across scene loads. Start keeps it true only when the last
    /// played level is the one right before the current level, and clears it after the unlock
    /// plays.
    /// </summary>
    public static bool levelAdvance;

    public LevelIcon[] levels;
    public Transform myTransform;
    public MapBackgroundMover skyMover;

    // Move script
    public MoveTo moveTo;

    /// <summary>
    /// Largest preview offset during a drag, reached when the finger has travelled DragLength.
    /// </summary>
    public float DragTest;
    /// <summary>
    /// Horizontal finger travel that commits a step while moving; on release, half of it is enough.
    /// </summary>
    public float DragLength;
    public CameraInfo camInfo;

    public Sprite fullStar;
    public Sprite emptyStar;
    public Transform backLightTransform;
    public LevelIconBackLight backLight;
    public AudioSource unlockSound;

    /// <summary>
    /// Index of the level centered in view; during Start, -1 means every level is done.
    /// </summary>
    private int currentLevelIndex;
    private Vector3 defaultPos;
    private Vector2 startPos;
    private bool dragging;
    private int lastLevelPlaying;


    /// <summary>
    /// Editor helper that caches each icon's transform and game object and widens its button
    /// collider to 150. It titles the first icon "?", the last BOSS and the rest by index; Start
    /// later replaces these titles from world data.
    /// </summary>
    [ContextMenu("Collect Info")]
    void collectinfo()
    {
        levels = GetComponentsInChildren<LevelIcon>();

        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].myTransform = levels[i].transform;
            levels[i].myGameObject = levels[i].gameObject;
            levels[i].GetWidth();
            Vector3 myColliderSize = levels[i].myButton.myCollider.size;
            myColliderSize.x = 150;
            levels[i].myButton.myCollider.size = myColliderSize;

            levels[i].collectinfo();

            if (i == 0)
                levels[i].SetTitle("?");
            else
                if (i == levels.Length - 1)
                    levels[i].SetTitle(Localization.GetText(Strings.BOSS));
                else
                    levels[i].SetTitle(i.ToString());
        }
    }

    void Arrange(float screenWidth)
    {
        float currentX = 0;
        // Icons are spaced half the screen width apart. Subtracting centerTransform's local
        // position places each icon's center, not its pivot, at currentX.
        float padding = screenWidth / 2;
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].myTransform.localPosition = new Vector3(currentX, levels[i].myTransform.localPosition.y, levels[i].myTransform.localPosition.z) - levels[i].centerTransform.localPosition;
            currentX += padding;
        }
    }

    // Use this for initialization
    protected new void Start()
    {
        base.Start();
        CoinsBoard.Instance.State = CoinsBoardState.All;
        CoinsBoard.Instance.Reset();

        currentLevelIndex = -1;

        // Starting true makes the loop stop at the first unfinished level. For example, done,
        // done, not done stops at 2, and if every level is done the index stays -1.
        bool previousLevelDone = true;
        for (int i = 0; i < GameController.Instance.CurrentWorld.levels.Length; i++)
        {
            bool done = Informations.Instance.IsLevelDone(GameController.Instance.WorldIndex, i);
            if (!done && previousLevelDone)
            {
                currentLevelIndex = i;
                break;
            }

            previousLevelDone = done;
        }

        lastLevelPlaying = GameController.Instance.LevelIndex;

        if (currentLevelIndex == -1)
        {
            levelAdvance = false;
        }
        else
        {
            // Example: finishing level 2 makes level 3 current, and 2 == 3 - 1 keeps the unlock
            // animation.
            levelAdvance = levelAdvance && (lastLevelPlaying == currentLevelIndex - 1);
        }

        touchAgent.OnTouchEvent += new TouchAgent.HandleTouchEvent(touchAgent_OnTouchEvent);

        moveTo.Duration = 0.5f;
        moveTo.EaseMode = GalvelioEaseMode.CubicOut;
        moveTo.MaxPlayCount = 1;
        moveTo.PingPongLoop = false;

        Arrange(camInfo.CameraBounds.width);

        // Negating the first icon's x moves the container so that level 0 is centered before any
        // other positioning.
        Vector3 first = levels[0].myTransform.localPosition;
        first.x = -first.x;
        first.y = myTransform.localPosition.y;
        first.z = myTransform.localPosition.z;
        myTransform.localPosition = first;

        //level button pressed
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].myButton.tag = i;
            levels[i].myButton.OnPressed += new ColorButton.buttonPressed(myButton_OnPressed);
        }

        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetTitle(GameController.Instance.CurrentWorld.levels[i].levelTitle);

            if (Informations.Instance.IsLevelDone(GameController.Instance.WorldIndex, i))
            {
                levels[i].SetLevelState(LevelState.Passed, Informations.Instance.GetLevelStars(GameController.Instance.WorldIndex, i));
            }
            else
            {
                if (i == currentLevelIndex)
                {
                    // While advancing, the new current level starts locked so BreakLockAfter can
                    // show its lock breaking.
                    if (levelAdvance)
                    {
                        levels[i].SetLevelState(LevelState.Locked);
                    }
                    else
                    {
                        levels[i].SetLevelState(LevelState.Current);
                    }
                }
                else
                    levels[i].SetLevelState(LevelState.Locked);
            }
        }

        if (SceneManager.Instance.LastSceneType == SceneType.Gameplay)
        {


            if (levelAdvance)
            {
                touchAgent.enabled = false;
                // Shows the just finished level first. BreakLockAfter then calls Left, which
                // increments the index back and slides to the new level.
                currentLevelIndex--;
                ShowLevelImmediately(currentLevelIndex);
                StartCoroutine(BreakLockAfter());
                levelAdvance = false;
            }
            else
            {
                ShowLevelImmediately(lastLevelPlaying);
                if (currentLevelIndex != -1)
                {
                    backLight.Activate(levels[currentLevelIndex].infoTablet.levelTitle[0].transform, false);
                }
                // Swipes continue from the level shown, while the back light stays on the current
                // level.
                currentLevelIndex = lastLevelPlaying;
            }
        }


        else
        {
            if (currentLevelIndex == -1)
            {
                // Every level is done, so the map opens on level 0.
                currentLevelIndex = 0;
                ShowLevelImmediately(0);
            }
            else
            {
                ShowLevelImmediately(currentLevelIndex);
                backLight.Activate(levels[currentLevelIndex].infoTablet.levelTitle[0].transform, false);
            }
        }
    }

    IEnumerator BreakLockAfter()
    {
        // Waits 0.5 s and slides to the next level, then lights it and breaks its lock 0.75 s
        // later. After another 1.5 s it enables the level's collider and touch input.
        yield return new WaitForSeconds(.5f);

        Left();

        backLight.Activate(levels[currentLevelIndex].infoTablet.levelTitle[0].transform, true);
        yield return new WaitForSeconds(0.75f);
        
        levels[currentLevelIndex].infoTablet.BreakTheLock();

        yield return new WaitForSeconds(1.5f);
        levels[currentLevelIndex].myButton.myCollider.enabled = true;
        touchAgent.enabled = true;
    }

    void myButton_OnPressed(ColorButton button)
    {
        // Only the icon in view reacts; pressing a side icon does nothing.
        if (button.tag != currentLevelIndex) return;

        if (levels[button.tag].infoTablet.LevelState == LevelState.Locked)
        {
            // A locked level only calls MoveTheLock. An open one sets the level index, stops the
            // menu music and loads gameplay.
            levels[button.tag].infoTablet.MoveTheLock();
        }
        else
        {
            GameController.Instance.SetLevelIndex(button.tag);
            GameController.Instance.StopMenuMusic(0);
            SceneManager.Instance.LoadGameplay();
        }
    }

    void EnableTouchAgent()
    {
        touchAgent.enabled = true;
    }

    void touchAgent_OnTouchEvent(ref TouchAgent.FingerTracker f, TouchAgent.TouchEvent e)
    {
        if (e == TouchAgent.TouchEvent.Touched)
        {
            startPos = f.CamSpacePos;
            defaultPos = myTransform.localPosition;
            dragging = true;
            // A new touch stops any running tween, so the drag starts from where the map currently
            // is.
            moveTo.Stop();
        }

        if (dragging && e == TouchAgent.TouchEvent.Moved)
        {
            Vector2 posDif = f.CamSpacePos - startPos;
            float difX = Mathf.Abs(posDif.x);
            // Once the finger passes DragLength, a step is committed at once and the drag ends, so
            // later moves and the release are ignored.
            if (difX >= DragLength)
            {
                // Dragging right (positive x) goes to the previous level; dragging left goes to
                // the next.
                if (posDif.x > 0)
                {
                    Right();
                }
                else
                {
                    Left();
                }

                dragging = false;
            }
            else
            {
                // The preview offset scales linearly. With DragLength 100 and DragTest 50, a 40
                // unit move shifts the map 20 units.
                float percent = posDif.x / DragLength;
                float amount = percent * DragTest;
                myTransform.localPosition = defaultPos + new Vector3(amount, 0);
            }
        }

        if (dragging && e == TouchAgent.TouchEvent.Detouched)
        {
            Vector2 posDif = f.CamSpacePos - startPos;
            // On release, half of DragLength is enough to step. Shorter drags tween back to the
            // position held when the touch began.
            if (Mathf.Abs(posDif.x) > DragLength / 2)
            {
                if (posDif.x > 0)
                {
                    Right();
                }
                else
                {
                    Left();
                }
            }
            else
            {
                BackToDefaultPosition();
            }

            dragging = false;
        }
    }

    void BackToDefaultPosition()
    {
        moveTo.Destination = defaultPos;
        moveTo.PlayFromBegining();
    }

    void Left()
    {
        // At the last level, as at the first level in Right, the drag snaps back instead of
        // stepping.
        if (currentLevelIndex < levels.Length - 1)
        {
            currentLevelIndex++;
            ShowLevel(currentLevelIndex, false);
        }
        else
        {
            BackToDefaultPosition();
        }
    }

    void Right()
    {
        if (currentLevelIndex > 0)
        {
            currentLevelIndex--;
            ShowLevel(currentLevelIndex, true);
        }
        else
        {
            BackToDefaultPosition();
        }
    }

    void ShowLevelImmediately(int index)
    {
        // Sets the position directly, with no tween, using the same negated icon x as ShowLevel.
        Vector3 destination = levels[index].myTransform.localPosition;
        destination.x = -destination.x;
        destination.y = myTransform.localPosition.y;
        destination.z = myTransform.localPosition.z;
        moveTo.TargetTransform.localPosition = destination;
    }

    void ShowLevel(int index, bool toRight)
    {
        // The destination comes from currentLevelIndex, which both callers have already moved to
        // index. toRight picks the direction of the sky's fast scroll.
        Vector3 destination = levels[currentLevelIndex].myTransform.localPosition;
        destination.x = -destination.x;
        destination.y = myTransform.localPosition.y;
        destination.z = myTransform.localPosition.z;

        moveTo.Destination = destination;
        moveTo.PlayFromBegining();

        skyMover.Fast(toRight);
    }


    public override void BackButton_Click()
    {
        GameController.Instance.PlayBackSound();

        SceneManager.Instance.LoadScene(SceneType.WorldMap);
    }

}
