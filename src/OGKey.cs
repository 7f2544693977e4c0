/*
 * Game-wide constants layered on OGKeyTech: identity strings, logging switches, font settings,
 * share texts, the remove-ad product id and the car catalogue. CarRewards is read by the backdoor
 * unlock button, and its FREE entries are the cars that the data setup assigns as active.
 */
using UnityEngine;

public class OGKey : OGKeyTech {
	
	public const int IdForDefaultCharacter = 0;
	/// <summary>
	/// IdealCoinsPerMinute is 4000 / 60 = 66.67, truncated to 66.
	/// </summary>
	public const int IdealCoinsPerHour = 4000;
	public const int IdealCoinsPerMinute = 66;

    public static readonly string Sku = "eggcar";
    public static readonly string AppShortNameOnDevice = "Egg Car!";
	
	public static readonly bool EnableTech = true;
	public static readonly bool EnableTechLogs = false;
	public static readonly bool EnableGameLogs = false;

    public static readonly string SystemFontResourcePath = "Font/SystemFont";
    public static readonly float SystemFontScaleMultipler = 1.0f;
    
    public static readonly string Xmas_Share_Title = "Download Egg Car's Merriest Update!";
    public static readonly string Xmas_Share_Description = "Christmas is here; Egg Car greets you with a seasonal cheer! Download the merriest update to get new exciting features!";
    public static readonly string Xmas_Share_ShareUrl = "https://share.example/xmas-update";
    public static readonly string Xmas_Share_PhotoUrl = "https://images.example/xmas-update.png";


    /// <summary>
    /// Each Reward takes an id, an unlock type, a threshold and a level id. The LOCK_SCORE
    /// thresholds (25, 50, 75, 100, 150, 200) are the same values as the rate-us score milestones.
    /// LOCK_CURRENCY entries carry coin prices, and FREE entries use 0. Ids must match the strings
    /// stored in GameDb.activeCar and unlockedRewards.
    /// </summary>
    public static readonly Reward[] CarRewards = new Reward[]{
		//Free Wheels
		new Reward("CAR_FLATBED", RewardType.LOCK_SCORE, 25, "LEVEL_ORIGINAL"),
		new Reward("CAR_VAN", RewardType.LOCK_SCORE, 50, "LEVEL_ORIGINAL"),
		new Reward("CAR_VINTAGE", RewardType.LOCK_SCORE, 75, "LEVEL_ORIGINAL"),
		new Reward("CAR_SPEEDY", RewardType.LOCK_SCORE, 100, "LEVEL_ORIGINAL"),
		new Reward("CAR_MINI_BLUE", RewardType.LOCK_CURRENCY, 50, "LEVEL_ORIGINAL"),
		
		//Paid Wheels
		new Reward("CAR_MINI_GREEN", RewardType.LOCK_CURRENCY, 150, "LEVEL_ORIGINAL"),
        new Reward("CAR_MINI_YELLOW", RewardType.LOCK_CURRENCY, 250, "LEVEL_ORIGINAL"),
		new Reward("CAR_MINI_WHITE", RewardType.LOCK_CURRENCY, 500, "LEVEL_ORIGINAL"),
		new Reward("CAR_MINI_BLACK", RewardType.LOCK_CURRENCY, 500, "LEVEL_ORIGINAL"),
		new Reward("CAR_MINI_RACER", RewardType.LOCK_CURRENCY, 1500, "LEVEL_ORIGINAL"),
		new Reward("CAR_MINI_PANDA", RewardType.LOCK_CURRENCY, 1500, "LEVEL_ORIGINAL"),
		new Reward("CAR_MINI_HERBIE", RewardType.LOCK_CURRENCY, 2000, "LEVEL_ORIGINAL"),
		new Reward("CAR_MINI_BRITISH", RewardType.LOCK_CURRENCY, 2000, "LEVEL_ORIGINAL"),
		new Reward("CAR_MINI_JURASSIC", RewardType.LOCK_CURRENCY, 4000, "LEVEL_ORIGINAL"),
        new Reward("CAR_MINI_GHOST", RewardType.LOCK_CURRENCY, 4000, "LEVEL_ORIGINAL"),
		new Reward("CAR_MINI_LIGHTNING", RewardType.LOCK_CURRENCY, 5000, "LEVEL_ORIGINAL"),
		new Reward("CAR_MINI_MYSTERY", RewardType.LOCK_CURRENCY, 5000, "LEVEL_ORIGINAL"),
		
		new Reward("CAR_SAUSAGE", RewardType.LOCK_CURRENCY, 1000, "LEVEL_ORIGINAL"),
		new Reward("CAR_HOTDOG", RewardType.LOCK_CURRENCY, 1000, "LEVEL_ORIGINAL"),
		new Reward("CAR_BANANA", RewardType.LOCK_CURRENCY, 3000, "LEVEL_ORIGINAL"),
		new Reward("CAR_DONUTF1", RewardType.LOCK_CURRENCY, 3000, "LEVEL_ORIGINAL"),

		new Reward("CAR_GHOST", RewardType.FREE, 0, "LEVEL_ORIGINAL"),
		new Reward("CAR_HOTELTRANS", RewardType.LOCK_CURRENCY, 1500, "LEVEL_ORIGINAL"),
		new Reward("CAR_MUMMY", RewardType.LOCK_CURRENCY, 3500, "LEVEL_ORIGINAL"),
		new Reward("CAR_BATMAN", RewardType.LOCK_CURRENCY, 3500, "LEVEL_ORIGINAL"),
		
		//Wheels released in Update 2.0
		new Reward("CAR_BIGFOOT", RewardType.LOCK_SCORE, 150, "LEVEL_ORIGINAL"),
		new Reward("CAR_ATV", RewardType.LOCK_SCORE, 200, "LEVEL_ORIGINAL"),
		
		//Wheels released in Update 5.0
		new Reward("CAR_XMAS_MINI", RewardType.FREE, 0, "LEVEL_ORIGINAL"),
		new Reward("CAR_XMAS_SNOWMOBILE", RewardType.LOCK_CURRENCY, 5000, "LEVEL_ORIGINAL"),
		new Reward("CAR_XMAS_WAGON", RewardType.LOCK_CURRENCY, 10000, "LEVEL_ORIGINAL"),
	};

    /// <summary>
    /// Singular and plural forms of the distance unit shown to players.
    /// </summary>
    public static readonly string GameUnitSingular = "Meter";
    public static readonly string GameUnitPlural = "Meters";
    
    public static readonly string HalloweenShareMsg = "Trick or Treat! Grab this spooktacular wheels in our Halloween update! #EggCar";

    public static readonly string XmasShareMsg = "Download the newest holiday treat! #EggCar #ios #android #game";
    
    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // In-App-Purchase
    public static readonly string OGIapRemoveAdId = "eggcar_remove_ad";
}
