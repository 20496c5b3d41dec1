/*
 * Shows a wave progress panel. ShowProgress activates it, picks a localized label for the progress
 * and schedules the "goout" trigger after 5 seconds. _ItIsIn then slides the indicator from its
 * current x toward the x for the stored progress over duration seconds, driven by Update, and
 * raises the flag at full progress. _ItIsOut hides the panel. Each time the indicator moves, the
 * value bar's x scale follows its distance from the bar.
 */
using UnityEngine;
using System.Collections;

public class WaveProgressIndicator : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;
    public Transform contentTransform;
    public Animator myAnimator, indicatorAnimator, flagAnimator;
    public SytaVel.TextLocalizer text;
    public SytaVel.Strings[] textTags;
    public Transform indicatorTransform, valueBarTransform;
    public float startX, endX, duration;
    private float diffX;
    public float progress;

    private float time;
    private float flow;
    private float targetProgress;
    private float animateStartX, animateEndX;
    private float finalProgress;

    void Start()
    {
        _ShowProgress(0, false);
        myGameObject.SetActive(false);
    }

    [ContextMenu("test")]
    void test()
    {
        _ShowProgress(progress, false);
    }

    public void ShowProgress(float progress)
    {
        // The progress is stored for _ItIsIn, which applies it later with animation.
        finalProgress = progress;
        contentTransform.localPosition = new Vector3(0, 100, 0);
        myGameObject.SetActive(true);
        _SetText(progress);
        // Unity cannot start a coroutine on an inactive object, so the timer is only started when
        // the panel is active in the hierarchy.
        if(myGameObject.activeInHierarchy)
            StartCoroutine(DeactivateAfter(5f));
    }

    IEnumerator DeactivateAfter(float wait)
    {
        yield return new WaitForSeconds(wait);
        myAnimator.SetTrigger("goout");
    }

    void _ItIsIn()
    {
        _ShowProgress(finalProgress, true);
        if (finalProgress >= 1f)
            flagAnimator.SetTrigger("raise");
    }

    void _ItIsOut()
    {
        myGameObject.SetActive(false);
    }

    void _ShowProgress(float progress, bool animating)
    {
        targetProgress = progress;
        animateStartX = indicatorTransform.localPosition.x;
        // Progress maps linearly between startX and endX; for example, startX -100, endX 100 and
        // progress 0.25 give -50.
        animateEndX = (endX - startX) * progress + startX;
        if (animating)
        {
            time = 0;
            indicatorAnimator.SetBool("moving", true);
            enabled = true;
        }
        else
        {
            // Without animation, the indicator jumps straight to the end position (flow 1) and
            // Update is not enabled.
            _SetProgress(1);
        }
    }

    void _SetText(float v)
    {
        float div = 1f / textTags.Length;
        // Example with 4 tags: div is 0.25, so v = 0.6 gives 2.4, truncated to 2, minus 1, which
        // selects tags[1]. Any v below 0.5 clamps to tags[0], and v = 1 selects tags[3].
        int index = (int)(v / div) - 1;
        index = Mathf.Clamp(index, 0, textTags.Length - 1);
        text.Tag = textTags[index];
    }

    void Update()
    {
        time += Time.deltaTime;
        // flow is the fraction of duration elapsed; once it reaches 1, the indicator is pinned to
        // the end and Update turns itself off.
        flow = time / duration;
        if (flow >= 1)
        {
            _SetProgress(1);
            indicatorAnimator.SetBool("moving", false);
            enabled = false;
        }
        else
        {
            _SetProgress(flow);
        }
    }

    void _SetProgress(float flow)
    {
        float x = (animateEndX - animateStartX) * flow + animateStartX;
        indicatorTransform.localPosition = new Vector3(x, indicatorTransform.localPosition.y, indicatorTransform.localPosition.z);
        // The bar's x scale is the world distance from the bar's origin to the indicator,
        // multiplied by this object's local x scale and divided by 5.
        float localX = indicatorTransform.position.x - valueBarTransform.position.x;
        localX *= transform.localScale.x;
        valueBarTransform.localScale = new Vector3(localX / 5f, 1, 1);
    }
}
