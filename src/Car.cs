using UnityEngine;

/// <summary>
/// The car that drives through a level's bound volumes; LevelBounds counts the volumes it is
/// inside and resets the level when it leaves the last one.
/// </summary>
public class Car : MonoBehaviour
{
    public int insideBoundsCount;

    public void ResetLevel()
    {
        Debug.Log("Car left the level bounds, resetting the level");
        insideBoundsCount = 0;
        Application.LoadLevel(Application.loadedLevelName);
    }
}
