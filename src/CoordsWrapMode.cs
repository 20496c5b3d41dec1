/// <summary>
/// Coordinate wrap choices: unchanged, flipped on one axis, or flipped on both.
/// </summary>
public enum CoordsWrapMode
{
    Normal,
    FlipVertically,
    FlipHorizontally,
    FlipBoth
}
