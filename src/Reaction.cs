/// <summary>
/// Lists four reaction values, CLOSE at zero through OK at three.
/// </summary>
public enum Reaction
{
	CLOSE,
	YES,
	NO,
	OK,
}
