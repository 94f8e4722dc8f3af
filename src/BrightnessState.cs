/// <summary>
/// Combines two on/off flags, light and curtain, into four values.
/// </summary>
public enum BrightnessState
{
	LIGHT_OFF_CURTAIN_OFF = 0,
	LIGHT_OFF_CURTAIN_ON,
	LIGHT_ON_CURTAIN_OFF,
	LIGHT_ON_CURTAIN_ON,
}
