/// <summary>
/// Screen corner of the backdoor knob.
/// </summary>
public enum BackdoorKnobPosition {
	TopRight
}
