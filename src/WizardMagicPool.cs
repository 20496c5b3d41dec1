using UnityEngine;

/// <summary>
/// The wizards' spells, all flying at the cart. When every spell is out, the first is taken back
/// and cast again.
/// </summary>
public class WizardMagicPool : MonoBehaviour
{
    private static WizardMagicPool _instance;
    public static WizardMagicPool Instance { get { return _instance; } }

    public GameObject magicPrefab;
    public int count;
    public Transform target;

    private WizardMagic[] magics;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
        magics = new WizardMagic[count];
        for (int i = 0; i < count; i++)
        {
            magics[i] = Instantiate(magicPrefab).GetComponent<WizardMagic>();
            magics[i].myTransform.parent = transform;
            // A spell flies unparented, so its destination is a world position.
            magics[i].moveTo.Destination = target.position;
        }
    }

    public WizardMagic GetFreeWizardMagic()
    {
        for (int i = 0; i < magics.Length; i++)
        {
            if (!magics[i].IsActive)
                return magics[i];
        }
        return magics[0];
    }
}
