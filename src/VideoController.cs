using UnityEngine;

/// <summary>
/// The video scene's script: when the video SceneManager asked for ends (the end event of its
/// clip) or is skipped, it hands back to SceneManager, once.
/// </summary>
public class VideoController : MonoBehaviour
{
    bool finished;

    public void Finish()
    {
        if (finished) return;
        finished = true;
        SceneManager.Instance.VideoFinished();
    }
}
