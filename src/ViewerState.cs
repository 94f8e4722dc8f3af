/// <summary>
/// Five viewer states; getFrontViewer treats a sub viewer in any state except CLOSE as being in
/// front.
/// </summary>
public enum ViewerState
{
	OPEN = 0,
	CLOSE,
	TRANSITION,
	OPENING,
	CLOSING,
}
