/// <summary>
/// Lists response kinds NONE, CLOSE, YES_OR_NO and OK, numbered from zero.
/// </summary>
public enum ResponseType
{
	NONE,
	CLOSE,
	YES_OR_NO,
	OK,
}
