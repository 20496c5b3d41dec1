using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class WizardMagicPool : MonoBehaviour
{
    private static WizardMagicPool _instance;
    public static WizardMagicPool Instance { get { return _instance; } }
    public WizardMagic GetFreeWizardMagic() { throw new NotImplementedException(); }
}
