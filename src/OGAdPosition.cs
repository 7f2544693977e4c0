/// <summary>
/// Where the banner ad sits on the screen.
/// </summary>
public enum OGAdPosition {
	BottomCentered,
	BottomLeft,
	BottomRight,
	Top,
	TopLeft,
	TopRight
}
