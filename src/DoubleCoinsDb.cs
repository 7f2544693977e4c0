/// <summary>
/// Saved double-coins powerup record: ownership, duration and absolute expiry time.
/// </summary>
[System.Serializable]
public class DoubleCoinsDb
{
	public bool hasPowerup;
	public int expirationInAppTimeInSeconds;
	public int duration;

	public DoubleCoinsDb() {}
}
