/// <summary>
/// The interpolation type of a mover class
/// </summary>
public enum GalvelioEaseMode
{
    Linear, 
    CubicIn, 
    CubicOut,
    CubicInOut
}
