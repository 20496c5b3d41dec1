/*
 * Base scene behaviour that, on start, checks whether a GameController instance exists. Without
 * one, a non-test scene hands off to SceneManager.LoadGame, passing its own level name in debug
 * builds. With one, it reports itself through SceneManager.SceneLoaded, either at once or after
 * loadMessageDelay seconds via a coroutine. Start and BackButton_Click are virtual, so an override
 * of Start that skips base.Start also skips this report.
 */
using UnityEngine;
using System.Collections;

public class Scene : MonoBehaviour
{
    public bool testLevel;
    public Camera cam;
    public TouchAgent touchAgent, secondTouchAgent;
    public float loadMessageDelay;

    protected virtual void Start()
    {
        if (GameController.Instance == null)
        {
            if (!testLevel)
            {
                if (Debug.isDebugBuild)
                {
                    SceneManager.LoadGame(Application.loadedLevelName);
                }
                else
                {
                    SceneManager.LoadGame();
                }
            }
        }
        else
        {
            if (loadMessageDelay == 0)
            {
                SceneManager.Instance.SceneLoaded(this);
            }
            else
            {
                StartCoroutine(LoadedMessageAfter(loadMessageDelay));
            }
        }
    }

    IEnumerator LoadedMessageAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.Instance.SceneLoaded(this);
    }

    public virtual void BackButton_Click()
    {
        Debug.Log("back button pressed");
    }
}
