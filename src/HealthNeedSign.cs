using UnityEngine;

/// <summary>
/// Shown over an injured hero for duration seconds. Health given meanwhile (a health box) revives
/// him at once. When the time is up he revives by himself, unless every hero on the cart is down:
/// then he falls off the cart, and Johnny falling ends the level.
/// </summary>
public class HealthNeedSign : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;
    public float duration;

    private Hero hero;
    private float startTime;

    public void Activate(Hero hero)
    {
        this.hero = hero;
        startTime = Time.time;
        Update();
        myGameObject.SetActive(true);
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    void Update()
    {
        Vector3 position = UIManager.Instance.GetPositionInUICamera(hero.myTransform.position + UIManager.Instance.healthNeedSignOffsets[UIManager.GetHeroIndex(hero)]);
        myTransform.localPosition = new Vector3(position.x, position.y, myTransform.localPosition.z);
        if (hero.healthBar.Value > 0)
            hero.Revive();
        else if (Time.time - startTime >= duration)
        {
            if (IsEveryHeroDown())
            {
                Deactivate();
                hero.Fall();
            }
            else
                hero.Revive();
        }
    }

    bool IsEveryHeroDown()
    {
        Hero[] heroes = HeroController.Instance.hero;
        for (int i = 0; i < heroes.Length; i++)
        {
            if (heroes[i].IsActive && !heroes[i].FeltOffCart && !heroes[i].IsInjured)
                return false;
        }
        return true;
    }
}
