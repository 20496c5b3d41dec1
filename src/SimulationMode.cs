/// <summary>
/// The mode in which user is running the game at the moment
/// </summary>
public enum SimulationMode {
    Mobile,
    Editor
}
