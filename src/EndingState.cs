/// <summary>
/// Lists four ending stages in order: BEGAN, WHITE_FADE_OUT, DOOR_OPEN, MAIN.
/// </summary>
public enum EndingState
{
	BEGAN = 0,
	WHITE_FADE_OUT,
	DOOR_OPEN,
	MAIN,
}
