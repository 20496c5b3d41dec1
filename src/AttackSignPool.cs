/*
 * Singleton pool that creates count attack signs under poolTransform at Start and hands out the
 * first inactive one.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackSignPool : MonoBehaviour
{
    private static AttackSignPool _instance;
    public static AttackSignPool Instance
    {
        get { return _instance; }
    }

    public Transform poolTransform;
    public GameObject attackSignPrefab;
    public int count;
    private AttackSign[] signs;

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
        signs = new AttackSign[count];

        GameObject clone;
        for (int i = 0; i < count; i++)
        {
            clone = Instantiate(attackSignPrefab);
            signs[i] = clone.GetComponent<AttackSign>();
            signs[i].myTransform.parent = poolTransform;
            signs[i].myTransform.localPosition = new Vector3(0, 0, 0);
            signs[i].name = "Attack Sign " + i;
        }
    }

    /// <summary>
    /// A sign counts as free until it is activated, so two calls without activating in between
    /// return the same sign; null comes back when all are active.
    /// </summary>
    public AttackSign GetFreeAttackSign()
    {
        for (int i = 0; i < signs.Length; i++)
            if (!signs[i].IsActive)
                return signs[i];

        return null;
    }
}
