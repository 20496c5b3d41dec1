using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class PauseMenu : MonoBehaviour
{
    public delegate void menuDone(MenuAction action);
    public event PauseMenu.menuDone OnMenuDone;
    public void Deactivate() { throw new NotImplementedException(); }
    public void DisableButtons() { throw new NotImplementedException(); }
    public void EnableButtons() { throw new NotImplementedException(); }
}
