/// <summary>
/// Play record of one demo game.
/// </summary>
public class DemoGameDb {
	public string sku;
	/// <summary>
	/// True until the first session of the demo ends.
	/// </summary>
	public bool firstOpen = true;
	public float accumGameTimeInSeconds;
	public float accumGameTimeInMinutes;
	public int lastCallbackMinute;
	public int highscore;
	public int totalCoinsEarned;
	public int numOfRetries;
}
