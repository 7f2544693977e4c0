/// <summary>
/// Drive input of the car. Stop comes first, so a new car stands still.
/// </summary>
public enum CarMovement {
	Stop,
	Forward,
	Backward
}
