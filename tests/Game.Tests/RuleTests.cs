/*
 * Checks the single rules the flows rest on by calling the game's classes directly in a launched
 * world. The areas are save schema and scores, reward unlocks and purchases, the double-coins
 * power-up and timed promos, back-button priority and chunk spawning, rate-us milestones, and text
 * helpers. Most tests first call World.Start or World.StartAtHome, so that the singletons and the
 * save exist. They then set save fields or call one method and assert the exact values that
 * result.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, through the game's own classes in the started scene.</summary>
public class SaveRuleTests
{
	/// <summary>
	/// A fresh save is marked non-virgin at the latest schema on first launch, and is still so
	/// after a relaunch.
	/// </summary>
	[Fact]
	public void NewSave_StartsAtTheLatestSchemaWithTheNewUserCarAndIsSaved()
	{
		World.Start();
		Assert.False(World.Db.isVirginDb);
		Assert.Equal(GameDb.LatestGameDbSchemaVersion, World.Db.gameDbSchemaVersion);
		Assert.Equal("CAR_XMAS_MINI", World.Db.activeCar);
		World.Restart();
		Assert.False(World.Db.isVirginDb);
		Assert.Equal(GameDb.LatestGameDbSchemaVersion, World.Db.gameDbSchemaVersion);
	}

	[Theory]
	// A first-generation save is migrated from schema 1 even while marked virgin.
	[InlineData("<dsSchemaVersion>1</dsSchemaVersion><isVirginDb>true</isVirginDb>", 30)]
	// Schema 2 moves the old best score and sound flags.
	[InlineData("<isVirginDb>false</isVirginDb><gameDbSchemaVersion>2</gameDbSchemaVersion>", 30)]
	// Schema 3 only moves the sound flags and resets the power-up.
	[InlineData("<isVirginDb>false</isVirginDb><gameDbSchemaVersion>3</gameDbSchemaVersion>", 0)]
	public void OldSaves_AreMigratedStepByStep(string header, int highscore)
	{
		// Each header sets the starting schema. The same body holds old fields that migration must
		// move or reset, and in every case the active car becomes the new user's car.
		World.Start(gameDbXml: "<?xml version=\"1.0\"?><GameDb>" + header +
			"<activeCar>CAR_VAN</activeCar><bestScore>30</bestScore><sfxEnabled>false</sfxEnabled>" +
			"<disableShopButtonNewBubble>true</disableShopButtonNewBubble>" +
			"<doubleCoins><hasPowerup>true</hasPowerup><duration>60</duration></doubleCoins></GameDb>");
		Assert.Equal(GameDb.LatestGameDbSchemaVersion, World.Db.gameDbSchemaVersion);
		// Only the schema 1 and 2 paths move bestScore 30 into highscore; from schema 3 it stays
		// 0.
		Assert.Equal(highscore, World.Db.highscore);
		Assert.False(World.Db.soundEnabled);
		Assert.Equal("CAR_XMAS_MINI", World.Db.activeCar);
		// All three paths reset the shop bubble flag and the power-up.
		Assert.False(World.Db.disableShopButtonNewBubble);
		Assert.False(World.Db.doubleCoins.hasPowerup);
	}

	[Fact]
	public void SetScore_KeepsTheBestAndTheOneBeforeIt()
	{
		World.Start();
		// Scores of 10 then 7 keep 10 as best and 7 as last. A later 20 becomes best and pushes 10
		// to second.
		World.Db.SetScore(10);
		World.Db.SetScore(7);
		Assert.Equal(10, World.Db.highscore);
		Assert.Equal(7, World.Db.lastScore);
		World.Db.SetScore(20);
		Assert.Equal(20, World.Db.highscore);
		Assert.Equal(10, World.Db.secondLastHighscore);
	}
}

public class RewardRuleTests
{
	[Fact]
	public void IsUnlocked_MatchesWholeIdsOnly()
	{
		World.StartAtHome();
		// Ids are separated by spaces with a trailing space, so CAR_VANX must not count as
		// CAR_VAN.
		World.Db.unlockedRewards = "CAR_VANX CAR_MINI_BLUE ";
		Assert.False(SpinnyCar.Instance.IsUnlocked("CAR_VAN"));
		Assert.True(SpinnyCar.Instance.IsUnlocked("CAR_MINI_BLUE"));
	}

	[Fact]
	public void BuyCar_SpendsThePriceOnlyWhenTheCoinsReachIt()
	{
		World.StartAtHome();
		// The price is 50. With 49 the purchase fails and nothing is spent; with 50 it succeeds
		// and leaves 0.
		World.Db.totalCoinsEarned = 49;
		Assert.False(SpinnyCar.Instance.BuyCar("CAR_MINI_BLUE"));
		Assert.Equal(49, World.Db.TotalCoins);
		Assert.False(SpinnyCar.Instance.IsUnlocked("CAR_MINI_BLUE"));

		World.Db.totalCoinsEarned = 50;
		Assert.True(SpinnyCar.Instance.BuyCar("CAR_MINI_BLUE"));
		Assert.Equal(0, World.Db.TotalCoins);
		Assert.True(SpinnyCar.Instance.IsUnlocked("CAR_MINI_BLUE"));
		Assert.Equal(1, World.Db.totalCharactersBuy);
		// The id recorded for the bought car is 4.
		Assert.Equal(4, World.Db.lastCharacterIdBought);
	}

	[Fact]
	public void Results_UnlockEveryReachedScoreRewardOnce()
	{
		World.StartAtHome();
		// Results are shown twice at score 80. Each reward must be unlocked only once, so the list
		// holds three ids and the count is 3.
		SpinnyCar.Instance.Score = 80;
		Singleton<SceneMgr>.Instance.ShowSceneSolo<ResultsScene>();
		Singleton<SceneMgr>.Instance.ShowSceneSolo<HomeScene>();
		SpinnyCar.Instance.Score = 80;
		Singleton<SceneMgr>.Instance.ShowSceneSolo<ResultsScene>();

		Assert.Equal("CAR_FLATBED CAR_VAN CAR_VINTAGE ", World.Db.unlockedRewards);
		Assert.Equal(3, World.Db.totalCharactersRewarded);
		// The id recorded for the last reward, CAR_VINTAGE, is 2.
		Assert.Equal(2, World.Db.lastCharacterIdRewarded);
		Assert.Equal(80, World.Db.highscore);
	}
}

public class DoubleCoinsRuleTests
{
	[Fact]
	public void Powerup_IsAcquiredStartedOnceAndExpiresOnItsSecond()
	{
		World.StartAtHome();
		var mgr = Singleton<DoubleCoinsMgr>.Instance;
		// Acquiring 0 seconds does nothing, and starting with nothing acquired leaves the power-up
		// disabled.
		mgr.AcquirePowerup(0);
		Assert.Equal(DoubleCoinsPowerupState.DISABLED, mgr.State);
		mgr.StartPowerup();
		Assert.Equal(DoubleCoinsPowerupState.DISABLED, mgr.State);

		// 3 seconds are acquired. A second start one second later keeps the first expiration,
		// leaving 2 seconds.
		mgr.AcquirePowerup(3);
		Assert.True(mgr.IsPowerupAcquired);
		mgr.StartPowerup();
		int expiration = World.Db.doubleCoins.expirationInAppTimeInSeconds;
		Host.Run(1f);
		mgr.StartPowerup();
		Assert.Equal(expiration, World.Db.doubleCoins.expirationInAppTimeInSeconds);
		Assert.Equal(2, mgr.RemainingTime);

		Host.Run(1f);
		Assert.True(mgr.IsPowerupEnabled);
		// At the third second the power-up expires and the remaining time drops to 0.
		Host.Run(1f);
		Assert.Equal(DoubleCoinsPowerupState.DISABLED, mgr.State);
		Assert.Equal(0, mgr.RemainingTime);
	}

	[Fact]
	public void Init_RebuildsTheStateFromTheSave()
	{
		World.StartAtHome();
		var mgr = Singleton<DoubleCoinsMgr>.Instance;
		// Init rebuilds the state from the save. hasPowerup with no expiration is acquired, a
		// future expiration is enabled, and an expiration at the current app time is expired and
		// clears the saved flag.
		World.Db.doubleCoins = new DoubleCoinsDb { hasPowerup = true, duration = 10 };
		mgr.Init();
		Assert.True(mgr.IsPowerupAcquired);

		World.Db.doubleCoins = new DoubleCoinsDb { hasPowerup = true, duration = 10, expirationInAppTimeInSeconds = OG.Stats.AppTimeInSeconds + 5 };
		mgr.Init();
		Assert.True(mgr.IsPowerupEnabled);

		World.Db.doubleCoins = new DoubleCoinsDb { hasPowerup = true, duration = 10, expirationInAppTimeInSeconds = OG.Stats.AppTimeInSeconds };
		mgr.Init();
		Assert.Equal(DoubleCoinsPowerupState.DISABLED, mgr.State);
		Assert.False(World.Db.doubleCoins.hasPowerup);
	}

	[Fact]
	public void TimeLimitedPromo_IsValidOnlyWithinItsTime()
	{
		World.StartAtHome();
		var promo = new TimeLimitedPromoDb();
		// A new promo is invalid. Creating one with 0 seconds fails, while 5 seconds makes it
		// available.
		Assert.Equal(TimeLimitedPromoState.INVALID, promo.State);
		Assert.False(promo.CreatePromo(0));
		Assert.True(promo.CreatePromo(5));
		Assert.Equal(TimeLimitedPromoState.AVAILABLE, promo.State);
		Assert.True(promo.StartPromo());
		// After 3 of the 5 seconds, remaining is 2 and consumed is 3.
		Host.Run(3f);
		Assert.Equal(2, promo.TimeRemainingInSeconds);
		Assert.Equal(3, promo.TimeConsumedInSeconds);
		Assert.True(promo.ValidatePromo());

		// Moving the stored expiration one second later makes validation fail. The state is then
		// invalid and remaining reads -1.
		promo.TimeExpirationInAppTimeInSeconds++;
		Assert.False(promo.ValidatePromo());
		Assert.Equal(TimeLimitedPromoState.INVALID, promo.State);
		Assert.Equal(-1, promo.TimeRemainingInSeconds);

		promo.CreatePromo(2);
		promo.StartPromo();
		// A 2-second promo is no longer valid after 3 seconds.
		Host.Run(3f);
		Assert.False(promo.IsPromoValid);
	}
}

public class SceneRuleTests
{
	[Fact]
	public void BackButtonPriority_GoesToTheHighestVisibleSceneAndItsTies()
	{
		Play play = World.StartAtHome();
		play.Do("click PlayButton");
		play.Do("wait 1");
		play.Do("click PauseButton");
		var mgr = Singleton<SceneMgr>.Instance;
		// With pause over the run, the pause popup has priority and the ingame scene doesn't. The
		// update popup, though hidden, ties with the pause popup and also counts.
		Assert.False(mgr.IsBackButtonPriority(mgr.FindSceneOfType<IngameScene>()));
		Assert.True(mgr.IsBackButtonPriority(mgr.FindSceneOfType<PausePopupScene>()));
		Assert.True(mgr.IsBackButtonPriority(mgr.FindSceneOfType<NewUpdatePopupScene>()));
	}

	[Fact]
	public void LevelGenerator_LoopsBackToTheLoopIndexAfterTheTuning()
	{
		World.StartAtHome();
		ChunkLevelGenerator level = SpinnyCar.Instance.m_levelMgrs[0];
		level.Reset();
		// Nine spawns are made from a reset. The eighth is chunk 7, and the ninth wraps back to
		// chunk 4, the loop index.
		string[] names = Enumerable.Range(0, 9).Select(i => { level.SpawnNext(); return Newest().name; }).ToArray();
		Assert.Equal("chunk 7", names[7]);
		Assert.Equal("chunk 4", names[8]);
		// Chunks are laid 20 apart from x 33, so the ninth starts at 33 + 8 × 20 = 193.
		Assert.Equal(33f + 8 * 20f, Newest().transform.position.x);
	}

	static Chunk Newest()
	{
		// The chunk furthest right is the one spawned last.
		return UnityEngine.Object.FindObjectsOfType<Chunk>().OrderBy(c => c.transform.position.x).Last();
	}

	[Theory]
	// Chunks before x 90 drop half; a low collection ratio adds two coins.
	[InlineData(50f, ChunkLevelGenerator.Difficulty.EASY1, 2)]
	[InlineData(100f, ChunkLevelGenerator.Difficulty.EASY1, 4)]
	[InlineData(130f, ChunkLevelGenerator.Difficulty.HARD_RANDOM, 6)]
	public void ChunkEnter_DropsCoinsByDifficultyPositionAndRatio(float x, ChunkLevelGenerator.Difficulty difficulty, int coins)
	{
		World.StartAtHome();
		SpinnyCar.Instance.m_levelMgrs[0].Reset();
		// One chunk from the first generator is placed at the given x. The fall in the coin pool's
		// available count is the number of coins dropped.
		GameObject chunk = SpinnyCar.Instance.m_levelMgrs[0].m_chunks[0].GetInstance();
		chunk.transform.position = new Vector3(x, -5f, 0f);
		int available = SpinnyCar.Instance.m_poolCoin.m_available.Count;
		chunk.GetComponent<Chunk>().OnChunkEnter(difficulty);
		Assert.Equal(coins, available - SpinnyCar.Instance.m_poolCoin.m_available.Count);
	}
}

public class RateUsRuleTests
{
	[Fact]
	public void GameOver_AsksAtTheLowestUnmarkedMilestoneReached()
	{
		Play play = World.StartAtHome();
		// A session score of 10 is under the 25 milestone, so there is no prompt and no mark. A
		// score of 30 reaches only 25, so the game asks and marks 25 but not 50.
		World.Db.sessionScore = 10;
		OG.EngineDmz.GameMgr_GameOverAfterSetScore();
		Assert.DoesNotContain("CreateAlert", play.Screen());
		Assert.Equal(0, PlayerPrefs.GetInt("SHOW_RATE_US_25", 0));

		World.Db.sessionScore = 30;
		OG.EngineDmz.GameMgr_GameOverAfterSetScore();
		Assert.Contains("CreateAlert(One Time Offer", play.Screen());
		Assert.Equal(1, PlayerPrefs.GetInt("SHOW_RATE_US_25", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("SHOW_RATE_US_50", 0));
	}
}

public class TextRuleTests
{
	[Fact]
	public void TsvWithTypes_ParsesEachTypeSkipsShortLinesAndRefusesDuplicates()
	{
		// Rows are key, value and type. The two-field row is skipped, leaving 4 typed values, and
		// a repeated key throws.
		Hashtable dict = TSVReader.ParseToDictWithType("a\t1\tint\nb\ttrue\tbool\nc\t1.5\tfloat\nd\tx\tstring\nshort\tline");
		Assert.Equal(4, dict.Count);
		Assert.Equal(1, dict["a"]);
		Assert.Equal(true, dict["b"]);
		Assert.Equal(1.5f, dict["c"]);
		Assert.Equal("x", dict["d"]);
		Assert.Throws<ArgumentException>(() => TSVReader.ParseToDictWithType("a\t1\tint\na\t2\tint"));
	}

	[Fact]
	public void Tsv_KeepsTheLastOfADuplicateKey()
	{
		// Without types, a repeated key keeps the later value and a row with no tab is skipped.
		Hashtable dict = TSVReader.ParseToDict("k\tv1\nk\tv2\nno value");
		Assert.Single(dict);
		Assert.Equal("v2", dict["k"]);
	}

	[Fact]
	public void OGUtil_PadsSplitsAndRoundsUp()
	{
		// 30 is padded to 5 digits, and braces and spaces are stripped from the list. 7 rounds up
		// to 10, while 25, above every step, gives the largest step, 20.
		Assert.Equal("00030", OGUtil.PadZero(30, 5));
		Assert.Equal(new[] { "CN", "US" }, OGUtil.ConvertStringtoStringArray("{CN, US}", true));
		Assert.Empty(OGUtil.ConvertStringtoStringArray("{}", true));
		Assert.Equal(10, OGUtil.RoundUpToNearestNumber(7, new[] { 5, 10, 20 }));
		Assert.Equal(20, OGUtil.RoundUpToNearestNumber(25, new[] { 5, 10, 20 }));
	}
}
