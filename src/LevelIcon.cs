using UnityEngine;

/// <summary>
/// One level on a world's map: its tablet with the title and lock, its stars and the button that
/// opens it.
/// </summary>
public class LevelIcon : MonoBehaviour
{
    public Transform centerTransform;
    public LevelInfoTablet infoTablet;
    public ColorButton myButton;
    public GameObject myGameObject;
    public Transform myTransform;
    public GameObject starsGameObject;
    public SpriteRenderer[] stars;

    /// <summary>
    /// Editor helper: finds the button and the tablet under this icon.
    /// </summary>
    public void collectinfo()
    {
        myButton = GetComponent<ColorButton>();
        myButton.CollectInfo();
        infoTablet = GetComponentInChildren<LevelInfoTablet>();
        stars = starsGameObject.GetComponentsInChildren<SpriteRenderer>();
    }

    public float GetWidth()
    {
        return myButton.myMesh.bounds.size.x;
    }

    /// <summary>
    /// Stars show only on a passed level: full ones for those earned, empty ones for the rest.
    /// </summary>
    public void SetLevelState(LevelState state, int stars)
    {
        infoTablet.SetState(state);
        starsGameObject.SetActive(state == LevelState.Passed);
        for (int i = 0; i < this.stars.Length; i++)
        {
            this.stars[i].sprite = i < stars ? MapController.Instance.fullStar : MapController.Instance.emptyStar;
        }
    }

    public void SetLevelState(LevelState state)
    {
        SetLevelState(state, 0);
    }

    public void SetTitle(string title)
    {
        for (int i = 0; i < infoTablet.levelTitle.Length; i++)
        {
            infoTablet.levelTitle[i].text = title;
        }
    }
}
