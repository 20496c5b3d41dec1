using UnityEngine;

/// <summary>
/// The rage glow over a hero on turbo. It follows him while his turbo lasts, then hides.
/// </summary>
public class TurboEffect : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;
    public AudioSource sound;

    private Hero hero;

    public void Activate(Hero hero)
    {
        this.hero = hero;
        myTransform.position = hero.myTransform.position;
        myGameObject.SetActive(true);
        sound.Play();
    }

    void Update()
    {
        if (hero.IsCurrentlyOnTurbo)
            myTransform.position = hero.myTransform.position;
        else
            myGameObject.SetActive(false);
    }
}
