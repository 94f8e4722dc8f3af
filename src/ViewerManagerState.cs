/// <summary>
/// IDs for ViewerManager's three FSM states; only INPUT lets views change.
/// </summary>
public enum ViewerManagerState
{
	STOP = 0,
	INPUT,
	TRANSITION,
}
