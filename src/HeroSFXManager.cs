/*
 * Holds an optional shoot audio source that Hero.Shoot plays on each shot.
 */
using UnityEngine;

public class HeroSFXManager : MonoBehaviour {

    public AudioSource shoot;
    
    public void Shoot()
    {
        if (shoot != null)
        {
            shoot.Play();
        }
    }
}
