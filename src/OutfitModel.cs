/*
 * Wraps an outfit's model. Editor helpers cache its renderers and apply a test material,
 * SetMaterial swaps the shared material on the cached renderers, and activation replays the
 * animation after a short random delay.
 */
using UnityEngine;
using System.Collections;

public class OutfitModel : MonoBehaviour
{
    public Material testMaterial;
    public GameObject myGameObject;
    public Transform myTransform;
    public Animation animations;
    public Renderer[] myRenderers;

    /// <summary>
    /// Makes two passes over child renderers: the first counts those not named "t" to size the
    /// array exactly, and the second fills it.
    /// </summary>
    [ContextMenu("Collect Info")]
    void collectinfo()
    {
        myGameObject = gameObject;
        myTransform = transform;
        Renderer[] all = myGameObject.GetComponentsInChildren<Renderer>();
        int count = 0;
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].name != "t")
            {
                count++;
            }
        }

        myRenderers = new Renderer[count];

        count = 0;
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].name != "t")
            {
                myRenderers[count++] = all[i];
            }
        }
    }

    [ContextMenu("set test materials")]
    void settestmaterials()
    {
        SetMaterial(testMaterial);
    }

    void Start()
    {
        StartCoroutine(PlayAnimationAfterAWhite());
    }

    public void SetMaterial(Material m)
    {
        for (int i = 0; i < myRenderers.Length; i++)
        {
            myRenderers[i].sharedMaterial = m;
        }
    }

    public void Activate()
    {
        // The object is activated before the coroutine starts because Unity cannot start
        // coroutines on an inactive object.
        myGameObject.SetActive(true);

        StartCoroutine(PlayAnimationAfterAWhite());
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    /// <summary>
    /// Waits 0.1 s, stops the animation, then waits a random 0 to 1 s before playing, so several
    /// models do not move in step.
    /// </summary>
    IEnumerator PlayAnimationAfterAWhite()
    {

        yield return new WaitForSeconds(0.1f);
        animations.Stop();
        yield return new WaitForSeconds(Random.value);
        animations.Play();
    }
}
