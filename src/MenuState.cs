/// <summary>
/// Three menu stages in order: BRING_IN at zero, BOOT, DISMISS.
/// </summary>
public enum MenuState
{
	BRING_IN = 0,
	BOOT,
	DISMISS,
}
