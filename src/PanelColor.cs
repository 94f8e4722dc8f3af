/// <summary>
/// Six panel colours, YELLOW implicitly zero through PURPLE at five.
/// </summary>
public enum PanelColor
{
	YELLOW,
	RED,
	BLUE,
	GREEN,
	ORANGE,
	PURPLE,
}
