/// <summary>
/// Six scene values in declared order, zero through five, ending with GAMEOVER.
/// </summary>
public enum Scene
{
	DALRIMEX_LOGO = 0,
	PROJECT_LOGO,
	TITLE,
	MAIN,
	ENDING,
	GAMEOVER,
}
