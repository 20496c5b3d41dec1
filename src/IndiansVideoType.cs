using UnityEngine;

/// <summary>
/// the types of the video for unlocking a stage from the indians hiding agency
/// 
/// FirstTime is for the first time user clicks enter,
/// NextTimes is for the second to the lastone ad watched (using next and prev buttons),
/// Afterwards is the last button
/// </summary>
public enum IndiansVideoType
{
    FirstTime,
    NextTimes,
    Afterwards
}
