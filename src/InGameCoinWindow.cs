using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class InGameCoinWindow : InGameMenuBase
{

}
