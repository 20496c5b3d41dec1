using UnityEngine;

/// <summary>
/// Shown on a hero for duration seconds when his health is restored.
/// </summary>
public class HealingEffect : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;
    public float duration;

    private Hero hero;
    private float endTime;

    public void Activate(Hero hero)
    {
        this.hero = hero;
        endTime = Time.time + duration;
        Update();
        myGameObject.SetActive(true);
    }

    void Update()
    {
        Vector3 position = hero.myTransform.position;
        myTransform.position = new Vector3(position.x, position.y, position.z - 1);
        if (Time.time >= endTime)
            myGameObject.SetActive(false);
    }
}
