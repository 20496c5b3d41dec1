using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class GameplayController : MonoBehaviour
{
    private static GameplayController _instance;
    public static GameplayController Instance { get { return _instance; } }
    public static bool isGodMode;
    public bool debugTexts;
    public TouchAgent touchAgent;
    public TurboEffect turboEffect;
    public GameplayBase CurrentGameplay { get { throw new NotImplementedException(); } }
    public bool DoesHeroShootAutomatically { get { throw new NotImplementedException(); } }
    public void GameOver(bool won) { throw new NotImplementedException(); }
    public void LevelLoaded() { throw new NotImplementedException(); }
    public void OffersMenuDone() { throw new NotImplementedException(); }
    public void Resume() { throw new NotImplementedException(); }
    public void SendBubble(CarriyingItem item, Vector3 position, int count) { throw new NotImplementedException(); }
    public void SendCoinBubble(Vector3 position, int coins) { throw new NotImplementedException(); }
    public void SetLockTouched(bool locked) { throw new NotImplementedException(); }
    public void SomethingTouched() { throw new NotImplementedException(); }
    public void StartLevelGameplay() { throw new NotImplementedException(); }
    public void SwitchState() { throw new NotImplementedException(); }
}
