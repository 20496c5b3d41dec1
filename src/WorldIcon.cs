/*
 * Represents one world card. Setup fills its localized title, level and star counts and sprite.
 * SetScale sizes and fades the card by how close it is to the center, and a button click raises
 * OnPressed with its index. WorldSelectController sets the "stop" animator bool to hold the
 * focused card still.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SytaVel;

public class WorldIcon : MonoBehaviour
{
    public RectTransform myTransform;
    public Text titleText, levelsText, starsText;

    public TextLocalizer titleLocalizer;

    public Image image;

    public float minScale;
    public float maxScale;

    public int index;

    public MaskableGraphic[] graphics;

    public Animator myAnimator;

    [ContextMenu("Collect Graphics")]
    void collectGraphics()
    {
        graphics = GetComponentsInChildren<MaskableGraphic>();
    }

    public event Action<int> OnPressed;

    public void Setup(Strings titleTag, int passedLevels, int totalLevels, int stars, int totalStars, Sprite sprite, float delayOnAnimation = 0)
    {
        titleLocalizer.Tag = titleTag;
        levelsText.text = string.Format("{0}/{1}", passedLevels, totalLevels);
        starsText.text = string.Format("{0}/{1}", stars, totalStars);
        image.sprite = sprite;
        image.SetNativeSize();

        // A positive delay keeps the animator off until EnableAnimator runs, so cards given
        // different delays start animating out of step.
        if (delayOnAnimation > 0)
        {
            myAnimator.enabled = false;
            Invoke("EnableAnimator", delayOnAnimation);
        }
    }

    void EnableAnimator()
    {
        myAnimator.enabled = true;
    }

    public void SetScale(float scale)
    {
        // scale is a 0 to 1 closeness: with minScale 0.6 and maxScale 1, a value of 0.5 gives 0.8.
        // The same value becomes the alpha of every cached graphic.
        float value = Mathf.Lerp(minScale, maxScale, scale);
        myTransform.localScale = new Vector3(value, value, 1);

        for (int i = 0; i < graphics.Length; i++)
        {
            _SetGraphicAlpha(graphics[i], scale);
        }
    }

    void _SetGraphicAlpha(MaskableGraphic t, float alpha)
    {
        Color c = t.color;
        c.a = alpha;
        t.color = c;
    }


    public void OnButton_Click()
    {
        if (OnPressed != null)
            OnPressed(index);
    }

    public void StopMoving()
    {
        myAnimator.SetBool("stop", true);
    }

    public void StartMoving()
    {
        myAnimator.SetBool("stop", false);
    }
}
