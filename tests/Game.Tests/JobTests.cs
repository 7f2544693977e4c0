/*
 * Plays each player-facing flow end to end. World launches the game on a fresh data folder, and
 * Play's commands (click, wait, hold, press, touch, alert, type, pause, resume) drive the scene
 * and return the resulting screen text. Each test starts with World.Start or World.StartAtHome. It
 * then checks which scenes are visible, the save's fields through World.Db, files written to
 * World.DataDir, and the logged screen text. World.Restart relaunches on the same folder, so the
 * tests can check what survives a pause and relaunch. The engine is a single world, so the steps
 * in a test build on one another in order.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, each played through the start command's scene and commands.</summary>
public class JobTests
{
	/// <summary>
	/// The update popup shows before Home on first launch. A relaunch on the same folder skips it
	/// and keeps the coins set on the save, so both the shown-once flag and the coin count persist.
	/// </summary>
	[Fact]
	public void Launch_StartsServicesShowsTheUpdatePopupOnceThenHomeWithTheHud()
	{
		Play play = World.Start();
		string screen = play.Screen();

		Assert.Contains("OGAppNotice: Init", screen);
		// The save file exists right after the first launch, before any pause.
		Assert.True(File.Exists(Path.Combine(World.DataDir, "GameDb.xml")));
		Assert.True(World.Visible<NewUpdatePopupScene>());

		screen = play.Do("click UpdateCloseButton");
		Assert.True(World.Visible<HomeScene>());
		Assert.False(World.Visible<NewUpdatePopupScene>());
		Assert.Contains("CoinsHud: 0", screen);
		Assert.Contains("BestHud: BEST : 0m", screen);

		// Set only in memory. Restart pauses the app first, which writes the save, so the relaunch
		// reads 12.
		World.Db.totalCoinsEarned = 12;
		World.Restart();
		screen = play.Screen();
		Assert.True(World.Visible<HomeScene>());
		Assert.False(World.Visible<NewUpdatePopupScene>());
		Assert.Contains("CoinsHud: 12", screen);
	}

	[Fact]
	public void Run_ScoreFollowsTheEggChunksSpawnAheadAndCoinsAreCollected()
	{
		Play play = World.StartAtHome();
		play.Do("click PlayButton");
		// A second's wait lets the run begin. No score counts until the car drives.
		play.Do("wait 1");
		Assert.Equal(0, SpinnyCar.Instance.Score);

		play.Do("hold right 4");

		var car = SpinnyCar.Instance.CurrentCar.transform.position;
		var egg = SpinnyCar.Instance.CurrentEgg.transform.position;
		Assert.True(SpinnyCar.Instance.CurrentEgg.IsAlive);
		// Score is the egg's x less 33, truncated. For example, an egg at x 47.8 gives 14.
		Assert.Equal((int)(egg.x - 33f), SpinnyCar.Instance.Score);
		Assert.True(SpinnyCar.Instance.Score > 10);
		var chunks = Object.FindObjectsOfType<Chunk>();
		// Chunks reach more than 5 ahead of the car, and none more than 25 behind it remain.
		Assert.True(chunks.Max(c => c.transform.position.x) > car.x + 5f);
		Assert.All(chunks, c => Assert.True(car.x - c.transform.position.x <= 25f));
		Assert.True(SpinnyCar.Instance.CoinsEarned > 0);
		// The save started at zero, so coins earned in the run must equal the saved total.
		Assert.Equal(SpinnyCar.Instance.CoinsEarned, World.Db.TotalCoins);
	}

	[Fact]
	public void Crack_ShowsResultsSavesTheScoreUnlocksCarsAndOffersRetryShareAndHome()
	{
		Play play = World.StartAtHome();
		play.Do("click PlayButton");
		play.Do("wait 1");
		play.Do("hold right 6");
		// Driving for six seconds, then braking hard for three, cracks the egg. Results appear
		// only after a further three-second wait.
		play.Do("hold left 3");
		Assert.False(SpinnyCar.Instance.CurrentEgg.IsAlive);
		Assert.False(World.Visible<ResultsScene>());

		string screen = play.Do("wait 3");
		int score = SpinnyCar.Instance.Score;
		Assert.True(World.Visible<ResultsScene>());
		Assert.True(score >= 50);
		Assert.Contains("Score: " + score + "m", screen);
		Assert.Equal(score, World.Db.lastScore);
		Assert.Equal(score, World.Db.highscore);
		// A score of at least 50 unlocks the first two score rewards in order, each id followed by
		// a space.
		Assert.Contains("CAR_FLATBED CAR_VAN ", World.Db.unlockedRewards);
		Assert.Equal("25m to unlock next", Object.FindObjectOfType<ResultsScene>().m_nextMilestoneText.text);
		Assert.Contains("CreateAlert(One Time Offer", screen);
		// Field names in the saved XML may carry an m_ prefix, so it is removed before matching
		// the highscore element.
		Assert.Contains("highscore>" + score + "<", File.ReadAllText(Path.Combine(World.DataDir, "GameDb.xml")).Replace("m_", ""));

		screen = play.Do("click ShareButton");
		byte[] png = File.ReadAllBytes(Path.Combine(World.DataDir, "Screenshot.png"));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4).ToArray());
		// The share message is the format string with the score filled in.
		Assert.Contains("NativeShare.shareMsgAndPhoto(" + string.Format(OGKeyTech.OGNativeShareMessage, score), screen);

		play.Do("click RetryButton");
		// Retry counts one retry, and after 1.5 seconds a new run with a live egg is playing.
		play.Do("wait 1.5");
		Assert.True(World.Visible<IngameScene>());
		Assert.True(SpinnyCar.Instance.CurrentEgg.IsAlive);
		Assert.Equal(1, World.Db.numOfRetries);

		World.PlayRunUntilResults(play);
		play.Do("click ResultsHomeButton");
		Assert.True(World.Visible<HomeScene>());
	}

	[Fact]
	public void Shop_ShowsLocksBuysWithEnoughCoinsShakesWithoutAndSelects()
	{
		Play play = World.StartAtHome();
		// 60 coins covers the 50-coin car with 10 left. The rejected purchase below must therefore
		// leave the total at 60.
		World.Db.totalCoinsEarned = 60;
		string screen = play.Do("click ShopButton");
		Assert.True(World.Visible<ShopScene>());
		Assert.Equal("REACH 25m", World.Find<LockButton>("CAR_FLATBED_LOCK").m_scoreLockText.text);
		Assert.Equal("50 COINS", World.Find<LockButton>("CAR_MINI_BLUE_LOCK").m_currencyLockText.text);

		// The total stays at 60 when the coins don't reach a car's price, and the coin HUD is
		// tilted as a shake.
		play.Do("click CAR_MINI_GREEN_LOCK");
		Assert.Equal(60, World.Db.TotalCoins);
		Assert.NotEqual(0f, SpinnyCar.Instance.m_coinHudShakeCurrency.transform.localEulerAngles.z);

		// A car locked behind a score can't be bought with coins; the best-score HUD shakes
		// instead.
		play.Do("click CAR_FLATBED_LOCK");
		Assert.False(SpinnyCar.Instance.IsUnlocked("CAR_FLATBED"));
		Assert.NotEqual(0f, SpinnyCar.Instance.m_highscoreHudShakeCurrency.transform.localEulerAngles.z);

		// Clicking a car that is still locked doesn't select it, so the new user's car stays
		// active.
		play.Do("click CAR_MINI_BLUE");
		Assert.Equal("CAR_XMAS_MINI", World.Db.activeCar);
		// Buying spends exactly 50, taking 60 to 10, and logs a coin sink event naming the car.
		screen = play.Do("click CAR_MINI_BLUE_LOCK");
		Assert.Equal(10, World.Db.TotalCoins);
		Assert.Contains("ResourceEvent GAResourceFlowTypeSink Coin 50 CoinSpent CAR_MINI_BLUE", screen);
		Assert.True(SpinnyCar.Instance.IsUnlocked("CAR_MINI_BLUE"));

		// Choosing an unlocked car saves it as active, returns Home and sets the prefab for the
		// next run.
		play.Do("click CAR_MINI_BLUE");
		Assert.Equal("CAR_MINI_BLUE", World.Db.activeCar);
		Assert.True(World.Visible<HomeScene>());
		Assert.Equal("CAR_MINI_BLUE", SpinnyCar.Instance.SelectedCarPrefab.name);
	}

	[Fact]
	public void Settings_TogglesSoundAndMusicRestoresUnpaidAndShowsTheKnob()
	{
		Play play = World.StartAtHome();
		string screen = play.Do("click SettingsButton");
		// Settings adds a Backdoor label to the host's GUI labels, and leaving settings removes
		// it.
		Assert.Contains("Backdoor", Host.GuiLabels);

		// Each toggle flips its saved flag. The button sprite and the theme music's audio source
		// follow the flag.
		play.Do("click SfxButton");
		play.Do("click BgmButton");
		Assert.False(World.Db.soundEnabled);
		Assert.False(World.Db.musicEnabled);
		Assert.Equal("sfx-off", Object.FindObjectOfType<SettingsScene>().m_sfxButtonImage.sprite.name);
		Assert.True(Singleton<OAudioMgr>.Instance.GetAudioSourceForClip(SpinnyCar.Instance.CurrentCarTheme.Bgm).mute);

		// Billing answers unpaid by default, so restore reports no success and banners stay
		// allowed.
		screen = play.Do("click RestoreButton");
		Assert.DoesNotContain("Success", screen);
		Assert.True(OG.AdMgr.ShowBannerIfConditionsAndTimingOk());

		play.Do("click SettingsHomeButton");
		Assert.DoesNotContain("Backdoor", Host.GuiLabels);
		// After the relaunch, the saved flag still mutes the road music from the start.
		World.Restart();
		Assert.False(World.Db.soundEnabled);
		Assert.Contains("bgm-road (muted)", play.Screen());
	}

	[Fact]
	public void Pause_OnlyWhilePlayingStopsTimeAndResumesOrGoesHome()
	{
		Play play = World.StartAtHome();
		play.Do("click PlayButton");
		// Pause requested right after Play, before the run is going, shows no popup.
		OG.EngineDmz.GoToPauseGame();
		Assert.False(World.Visible<PausePopupScene>());

		play.Do("wait 1");
		play.Do("click PauseButton");
		Assert.True(World.Visible<PausePopupScene>());
		// Time scale 0 freezes the run, so one more second of waiting leaves the egg where it was.
		Assert.Equal(0f, Time.timeScale);
		var egg = SpinnyCar.Instance.CurrentEgg.transform.position;
		play.Do("wait 1");
		Assert.Equal(egg, SpinnyCar.Instance.CurrentEgg.transform.position);

		// The pause popup's sound toggle writes the same saved flag as the one in settings.
		play.Do("click PauseSfxButton");
		Assert.False(World.Db.soundEnabled);
		play.Do("click ResumeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(World.Visible<IngameScene>());

		// Going Home from pause puts time scale back to 1.
		play.Do("click PauseButton");
		play.Do("click PauseHomeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(World.Visible<HomeScene>());
	}

	[Fact]
	public void DoubleCoins_PromoGrantsOnceCountsDownDoublesCoinsAndExpires()
	{
		// Remote config rows are key, value and type separated by tabs. This one enables 125
		// seconds of double coins with a custom popup title.
		string config = "Promo_DoubleCoins_Enabled\ttrue\tbool\nPromo_DoubleCoins_EndTimeUtc\t2100-01-01 00:00:00\tstring\n" +
			"Promo_DoubleCoins_DurationInSeconds\t125\tint\nPromo_DoubleCoins_PopupTitle\tHoliday gift\tstring\n";
		Play play = World.Start(config);
		string screen = play.Screen();
		Assert.Contains("CreateAlert(Holiday gift", screen);
		Assert.True(Singleton<DoubleCoinsMgr>.Instance.IsPowerupEnabled);

		screen = play.Do("click UpdateCloseButton");
		// 125 seconds is 2m 5s, and a little time passes before the popup closes. The countdown
		// therefore reads between 2m 0s and 2m 5s.
		Assert.Matches(new Regex("DOUBLE COINS! 2m [0-5]s"), screen);

		// The gift is granted once: the relaunch shows no popup, but the power-up keeps running.
		World.Restart();
		screen = play.Screen();
		Assert.DoesNotContain("Holiday gift", screen);
		Assert.True(Singleton<DoubleCoinsMgr>.Instance.IsPowerupEnabled);

		play.Do("click PlayButton");
		play.Do("wait 1");
		play.Do("hold right 4");
		Assert.True(SpinnyCar.Instance.GameCoinsCollected > 0);
		// While enabled, each collected coin counts twice. For example, 3 collected gives 6
		// earned.
		Assert.Equal(2 * SpinnyCar.Instance.GameCoinsCollected, SpinnyCar.Instance.CoinsEarned);

		// Waiting the full 125 seconds outlasts what remains, which ends the power-up and clears
		// its saved flag.
		play.Do("wait 125");
		Assert.False(Singleton<DoubleCoinsMgr>.Instance.IsPowerupEnabled);
		Assert.False(World.Db.doubleCoins.hasPowerup);
	}

	[Fact]
	public void Rewards_YesOnTheIncentRateUsAndAWatchedVideoAddCoins()
	{
		Play play = World.StartAtHome();
		World.PlayRunUntilResults(play);
		int coins = World.Db.TotalCoins;

		// Answer 1 on the rate-us prompt shown with the results grants the incentive coins.
		play.Do("alert 1");
		Assert.Equal(coins + OG.Remote.Config.OGRateUsIncentCoins, World.Db.TotalCoins);

		// Touches come back once the prompt is over.
		play.Do("click RetryButton");
		// In the retried run a touch drives the car, so the score rises above 0.
		play.Do("wait 2");
		play.Do("touch 500 100 2");
		Assert.True(SpinnyCar.Instance.Score > 0);
		// The baseline leaves out the rate-us coins, so that the final check adds both incentives
		// on top of what this run earned.
		coins = World.Db.TotalCoins - OG.Remote.Config.OGRateUsIncentCoins;

		play.Do("click PauseButton");
		play.Do("click PauseHomeButton");
		play.Do("click SettingsButton");
		play.Do("click Backdoor");
		// The backdoor's video-ad button completes a rewarded video, which grants the video
		// incentive.
		play.Do("click Complete Video Ad");
		Assert.Equal(coins + OG.Remote.Config.OGRateUsIncentCoins + OG.Remote.Config.OGAdMgrVideoAdIncentCoins, World.Db.TotalCoins);
	}

	[Fact]
	public void NoAds_BillingAnswersUnpaidAndOnlyAPaidAnswerDisablesAds()
	{
		Play play = World.StartAtHome();
		// With billing answering unpaid, the purchase has no effect and banners stay allowed.
		string screen = play.Do("click NoAdsButton");
		Assert.DoesNotContain("Buy RemoveAd", screen);
		Assert.True(OG.AdMgr.ShowBannerIfConditionsAndTimingOk());

		// Once billing is set to answer paid, the purchase succeeds and both ad checks refuse.
		OG.Iap._AnswerPaidForTest(true);
		screen = play.Do("click NoAdsButton");
		Assert.Contains("CreateAlert(Buy RemoveAd, Success!", screen);
		Assert.False(OG.AdMgr.ShowBannerIfConditionsAndTimingOk());
		Assert.False(OG.AdMgr.ShowInterstitialIfConditionsAndTimingOk());
	}

	[Fact]
	public void UpdateShare_FacebookAndNativeShareCloseThePopups()
	{
		Play play = World.Start();
		play.Do("click UpdateShareButton");
		Assert.True(World.Visible<SharePopupScene>());
		// Sharing from the share popup closes it and lands on Home.
		string screen = play.Do("click FacebookShareButton");
		Assert.Contains("OGFacebook: Share", screen);
		Assert.False(World.Visible<SharePopupScene>());
		Assert.True(World.Visible<HomeScene>());

		// The update popup is reopened on its own to try the native share path.
		Singleton<SceneMgr>.Instance.ShowSceneSolo<NewUpdatePopupScene>();
		play.Do("click UpdateShareButton");
		screen = play.Do("click NativeShareButton");
		Assert.Contains("NativeShare.shareMsgAndPhoto", screen);
		var image = new Texture2D(2, 2);
		// The saved share image decodes 1200 pixels wide. The texture's 2 by 2 size is replaced
		// when it loads.
		Assert.True(image.LoadImage(File.ReadAllBytes(Path.Combine(World.DataDir, "XmasImageShare.png"))));
		Assert.Equal(1200, image.width);
		Assert.True(World.Visible<HomeScene>());
	}

	[Fact]
	public void Backdoor_OpensFromSettingsWithGameHacksAndServiceSections()
	{
		Play play = World.StartAtHome();
		play.Do("click SettingsButton");
		play.Do("click Backdoor");
		Assert.Contains("[ Game Hack ]", Host.GuiLabels);
		Assert.Contains("[ OGStarterKit ]", Host.GuiLabels);
		Assert.Contains(Host.GuiLabels, l => l.Contains("OGIap"));

		// The hack adds 500 to an empty balance and echoes the new total as a GUI label.
		string screen = play.Do("click Earn 500 coin");
		Assert.Equal(500, World.Db.TotalCoins);
		Assert.Contains("Add 500 Coins, Total Coins: 500", Host.GuiLabels);

		screen = play.Do("click Print OGConstant");
		Assert.Contains(OGKey.Sku, screen);

		// With logs turned on, text typed on the on-screen keyboard appears in the screen log.
		play.Do("click Enable/Disable Logs 3");
		play.Do("click Show Keyboard");
		screen = play.Do("type Hello there");
		Assert.Contains("Text=[Hello there]", screen);

		play.Do("click Close");
		Assert.DoesNotContain("[ Game Hack ]", Host.GuiLabels);
	}

	[Fact]
	public void AppPauseSavesAndTheBackKeyFollowsScenePriority()
	{
		Play play = World.StartAtHome();
		World.Db.totalCoinsEarned = 7;
		// Pausing the app writes the save, so the count set only in memory reaches the file.
		play.Do("pause");
		Assert.Contains("<totalCoinsEarned>7<", File.ReadAllText(Path.Combine(World.DataDir, "GameDb.xml")));
		play.Do("resume");

		play.Do("click PlayButton");
		play.Do("wait 1");
		// Escape goes to the scene with back-button priority. In a run it opens pause, in the
		// pause popup it resumes, and at Home it quits.
		play.Do("press escape");
		Assert.True(World.Visible<PausePopupScene>());
		play.Do("press escape");
		Assert.False(World.Visible<PausePopupScene>());
		Assert.True(World.Visible<IngameScene>());
		play.Do("press escape");
		Assert.True(World.Visible<PausePopupScene>());
		// This escape resumes, so the pause button below opens the popup again.
		play.Do("press escape");

		play.Do("click PauseButton");
		play.Do("click PauseHomeButton");
		string screen = play.Do("press escape");
		Assert.Contains("[device] Quit", screen);
		Assert.True(Host.Quitting);
	}
}
