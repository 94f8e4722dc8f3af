/// <summary>
/// Three values, NONE at zero, then ONE_CHAR and WORD.
/// </summary>
public enum LINE_CHANGE_TYPE
{
	NONE = 0,
	ONE_CHAR,
	WORD,
}
