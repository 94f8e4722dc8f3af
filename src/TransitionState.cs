/// <summary>
/// Two transition states, IDLE at zero and IN at one.
/// </summary>
public enum TransitionState
{
	IDLE = 0,
	IN,
}
