/// <summary>
/// Four window states: CLOSE, OPEN, and the in-between CLOSING and OPENING.
/// </summary>
public enum UIWindowState
{
	CLOSE = 0,
	OPEN,
	CLOSING,
	OPENING,
}
