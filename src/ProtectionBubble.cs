using UnityEngine;

/// <summary>
/// A shield around an enemy while a drummer plays; it follows the enemy until it dies.
/// </summary>
public class ProtectionBubble : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;

    private Enemy enemy;

    public void Activate(Enemy enemy)
    {
        // A drummer may play while no enemy could be sent.
        if (enemy == null)
            return;
        this.enemy = enemy;
        Update();
        myGameObject.SetActive(true);
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    void Update()
    {
        if (!enemy.IsAlive)
        {
            Deactivate();
            return;
        }
        Vector3 position = enemy.myTransform.position;
        myTransform.position = new Vector3(position.x, position.y, position.z - 1);
    }
}
