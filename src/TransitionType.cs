/// <summary>
/// Six transition kinds; NONE at zero is what ViewerManager.changeView passes by default.
/// </summary>
public enum TransitionType
{
	NONE = 0,
	RIGHT,
	LEFT,
	ZOOM_IN,
	FADE_IN,
	FADE_OUT,
}
