/// <summary>
/// possible options in the game over menu
/// </summary>
public enum MenuAction {
    Resume,
    Next,
    Restart,
    Menu, 
    Store
}
