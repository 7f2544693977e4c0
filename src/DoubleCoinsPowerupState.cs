/// <summary>
/// DISABLED, then ACQUIRED (owned, not running), then ENABLED (running until it expires).
/// </summary>
public enum DoubleCoinsPowerupState {
	DISABLED,
	ACQUIRED,
	ENABLED
}
