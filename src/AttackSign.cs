/*
 * Marks an enemy with a sign that tracks a point offset from the enemy's head every frame,
 * converted into the touch camera's space. Activate stores the enemy, scales and places the sign,
 * shows it, and starts a coroutine that hides it after the alert time unless
 * DonotAutomaticallyDeactivate was called first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AttackSign : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;
    private Enemy enemy;
    private bool automaticallyDeactivate;

    public bool IsActive
    {
        get
        {
            return myGameObject.activeInHierarchy;
        }
    }

    void Start()
    {
        Deactivate();
    }

    public void Activate(Enemy enemy, float scale)
    {
        this.enemy = enemy;
        // Reset on each activation so an earlier opt-out does not carry over.
        this.automaticallyDeactivate = true;
        myTransform.localScale = new Vector3(scale, scale, scale);
        SetPosition();
        myGameObject.SetActive(true);

        StartCoroutine(DeactivateAfter(GeneralSettings.Instance.enemyAttackAlertTime));
    }

    public void DonotAutomaticallyDeactivate()
    {
        automaticallyDeactivate = false;
    }

    IEnumerator DeactivateAfter(float wait)
    {
        yield return new WaitForSeconds(wait);

        if (automaticallyDeactivate)
            Deactivate();
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    void Update()
    {
        SetPosition();
    }

    void SetPosition()
    {
        // Offsets the head by 30 world units on both axes, then rescales by the camera size ratio;
        // for example, touch camera size 5 and main camera size 10 halves the local position.
        // Needs enemy set, so Activate must run before this.
        Vector3 pos = CameraMover.Instance.GetThisPositionLocal(enemy.EnemyHeadTransform.position + new Vector3(30f, 30f));
        float cameraScale = UIManager.Instance.touchAgent.TouchingCamera.orthographicSize / CameraMover.Instance.cam.orthographicSize;
        pos *= cameraScale;
        myTransform.localPosition = new Vector3(pos.x, pos.y, myTransform.localPosition.z);
    }
}
