/// <summary>
/// Sorting layers of the sprites: "Default", "UI", "Popup" and "Notification".
/// </summary>
public enum SORTING_LAYER {
	DEFAULT,
	UI,
	POPUP,
	NOTIFICATION
}
