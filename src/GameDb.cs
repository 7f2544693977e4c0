using System.Xml.Serialization;

/// <summary>
/// The game's save, stored by OGDatastore through XML serialization; every public field is saved.
/// The defaults are those of a new save. OGEngineDmz.InitGameDb migrates older saves up to
/// LatestGameDbSchemaVersion.
/// </summary>
public class GameDb {

	/// <summary>
	/// OGEngineDmz.PatchValuesForOldUsers has steps for versions 1 to 3, so a save reaches 4 after
	/// migration and a new save starts at 4.
	/// </summary>
	public const int LatestGameDbSchemaVersion = 4;

	/// <summary>
	/// Datastore header of the first saves; a value of 1 marks a save from the first generation,
	/// which migration treats as schema 1.
	/// </summary>
	public int dsSchemaVersion;
	public int dsDbVersion;
	public int gameDbSchemaVersion;

	/// <summary>
	/// True only on a save that has never been through InitGameDb.
	/// </summary>
	public bool isVirginDb = true;

	/// <summary>
	/// Id of the selected car, one of OGKey.CarRewards; the new-user car that InitGameDb sets.
	/// </summary>
	public string activeCar = "CAR_XMAS_MINI";
	/// <summary>
	/// Unlocked reward ids, each followed by a space, e.g. "CAR_VAN CAR_ATV ".
	/// </summary>
	public string unlockedRewards = string.Empty;

	/// <summary>
	/// The endless road is the game's one level, and its LevelDb record keeps the scores, so
	/// highscore, lastScore and secondLastHighscore follow LevelDb.SetScore's rule.
	/// </summary>
	public LevelDb level = new LevelDb("LEVEL_ORIGINAL", true);

	/// <summary>
	/// Best score of saves before schema 3; migration passes it to SetScore.
	/// </summary>
	public int bestScore;
	/// <summary>
	/// Score of the current run.
	/// </summary>
	public int sessionScore;

	public int totalCoinsEarned;
	public int totalCoinsSpent;
	public int lastCoinsEarned;
	public int lastCoinsSpent;

	public int totalCharactersBuy;
	public int totalCharactersRewarded;
	/// <summary>
	/// Indexes into OGKey.CarRewards.
	/// </summary>
	public int lastCharacterIdBought;
	public int lastCharacterIdRewarded;
	public int lastCharacterIdSelected;

	public int numOfRetries;

	public bool soundEnabled = true;
	public bool musicEnabled = true;
	/// <summary>
	/// Sound switches of saves before schema 4; migration copies them into soundEnabled and
	/// musicEnabled.
	/// </summary>
	public bool sfxEnabled = true;
	public bool bgmEnabled = true;

	public bool disableShopButtonNewBubble;
	public bool disableNewUpdatePopupForXmas;
	public bool hasReceivedDoubleCoinsPromo;

	public DoubleCoinsDb doubleCoins = new DoubleCoinsDb();

	/// <summary>
	/// Score scales read by ScoreTracker: the distance is divided by the first and multiplied by the
	/// second, so 1 leaves it as it is.
	/// </summary>
	public float tunerSlopeScaleX = 1f;
	public float tunerMileageScale = 1f;

	[XmlIgnore]
	public int highscore { get { return level.m_highscore; } }

	[XmlIgnore]
	public int lastScore { get { return level.m_lastScore; } }

	[XmlIgnore]
	public int secondLastHighscore { get { return level.m_secondLastHighscore; } }

	/// <summary>
	/// Coins the player holds: everything earned less everything spent.
	/// </summary>
	[XmlIgnore]
	public int TotalCoins { get { return totalCoinsEarned - totalCoinsSpent; } }

	/// <summary>
	/// Stores a run's score; a score above the highscore becomes the new highscore.
	/// </summary>
	public void SetScore(int score) {
		level.SetScore(score);
	}
}
