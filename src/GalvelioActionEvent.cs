/// <summary>
/// enum representing the events a galvelio class can trigger
/// </summary>
public enum GalvelioActionEvent {
    OnPlayFromBegining,
    OnStoppped,
    OnResumed,
    OnLoopEnded,
    OnEnded,
}
