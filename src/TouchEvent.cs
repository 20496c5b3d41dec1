/// <summary>
/// all the touch states possible
/// </summary>
public enum TouchEvent
{
	Touched,
	Moved,
	Detouched
}
