/*
 * Counts the trigger volumes the car is inside and resets the level once it has left all of them.
 */
using UnityEngine;

public class LevelBounds : MonoBehaviour 
{
	public Car hero;

  public void Start()
  {
    hero = GameObject.Find("Car").GetComponent<Car>();
  }

  public void OnTriggerEnter()
	{
		hero.insideBoundsCount++;
	}

	public void OnTriggerExit()
	{
		hero.insideBoundsCount--;
    if(hero.insideBoundsCount <= 0)
    {
      hero.ResetLevel();
    }
	}
}
