using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class OffersMenu : InGameMenuBase
{
    public delegate void featurePurchased(GameplayExtraFeatures feature, bool purchased);
    public event OffersMenu.featurePurchased OnFeatureStateChanced;
}
