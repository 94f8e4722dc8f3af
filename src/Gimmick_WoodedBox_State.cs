/// <summary>
/// Holds two values, with OPEN at zero and CLOSE at one.
/// </summary>
public enum Gimmick_WoodedBox_State {
	OPEN = 0,
	CLOSE
}
