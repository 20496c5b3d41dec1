/// <summary>
/// possible states of a selectable item
/// </summary>
public enum SelectableItemState
{
    Locked,
    Unlocked,
    Selected
}
