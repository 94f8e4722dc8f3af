/// <summary>
/// Lists background music choices, with NONE at zero, then TITLE, MAIN, CLEAR, GAME_OVER.
/// </summary>
public enum BGMList
{
	NONE = 0,
	TITLE,
	MAIN,
	CLEAR,
	GAME_OVER,
}
