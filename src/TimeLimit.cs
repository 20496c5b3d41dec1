using UnityEngine;
/// <summary>
/// struct containing data transferred to timer
/// </summary>
public struct TimeLimit
{
    public float finishDuration;
    public Timer.timerDelegate method;
    public bool mindPause;
    public int tag;
}
