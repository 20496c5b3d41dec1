using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls a method once its duration has passed. A timer that minds the pause counts game time,
/// which stops while Time.timeScale is 0; the others count real time.
/// </summary>
public class Timer : MonoBehaviour
{
    private static Timer _instance;
    public static Timer Instance
    {
        get { return _instance; }
    }

    public delegate void timerDelegate();

    private List<TimeLimit> timers = new List<TimeLimit>();

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    public void Wait(float duration, timerDelegate method, bool mindPause = false)
    {
        TimeLimit limit = new TimeLimit();
        limit.finishDuration = duration;
        limit.method = method;
        limit.mindPause = mindPause;
        timers.Add(limit);
    }

    void Update()
    {
        // Due timers are collected first, so a method that starts a new timer does not change the
        // list being walked.
        List<TimeLimit> due = new List<TimeLimit>();
        for (int i = timers.Count - 1; i >= 0; i--)
        {
            TimeLimit limit = timers[i];
            limit.finishDuration -= limit.mindPause ? Time.deltaTime : Time.unscaledDeltaTime;
            if (limit.finishDuration <= 0)
            {
                due.Insert(0, limit);
                timers.RemoveAt(i);
            }
            else timers[i] = limit;
        }
        for (int i = 0; i < due.Count; i++)
        {
            if (due[i].method != null)
                due[i].method();
        }
    }
}
