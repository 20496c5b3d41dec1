/// <summary>
/// enum representing the 2 possible options to click on a question
/// </summary>
public enum MessageBoxButtons {
    Yes, 
    No
}
