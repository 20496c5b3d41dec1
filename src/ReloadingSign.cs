using UnityEngine;

/// <summary>
/// Shown over a hero while he reloads, where a jam sign would be.
/// </summary>
public class ReloadingSign : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;

    private Hero hero;

    public void Activate(Hero hero)
    {
        this.hero = hero;
        Update();
        myGameObject.SetActive(true);
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    void Update()
    {
        Vector3 position = UIManager.Instance.GetPositionInUICamera(hero.myTransform.position + UIManager.Instance.gunJamSignOffsets[UIManager.GetHeroIndex(hero)]);
        myTransform.localPosition = new Vector3(position.x, position.y, myTransform.localPosition.z);
    }
}
