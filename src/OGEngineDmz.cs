/*
 * Game-specific hooks that the OG engine layer calls into, plus the game data setup they rely on.
 * GameInit wires the double-coins manager to the per-second stats callback. The scene and
 * game-over hooks sequence ads, rate-us prompts and analytics, and coin rewards are added to
 * GameDb and saved. InitGameDb brings a loaded GameDb up to the latest schema by one of three
 * paths and then saves it. Coin totals, scores, unlocked cars and promo flags all live on the
 * shared OG.Datastore.GameDb object, which most methods here read or write.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// Singleton hook object; several methods only forward to OG.Engine, while the rest carry this
/// game's own rules.
/// </summary>
public class OGEngineDmz : Singleton<OGEngineDmz> {

    /// <summary>
    /// DoubleCoinsMgr is initialised before its OnEverySecond joins the per-second delegate, so no
    /// tick reaches it earlier; calling GameInit twice would add the handler twice.
    /// </summary>
    public void GameInit() {
        Singleton<DoubleCoinsMgr>.Instance.Init();
        OG.Stats.onEverySecondDelegate += Singleton<DoubleCoinsMgr>.Instance.OnEverySecond;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // OGEngine Api

    public void GoToPauseGame() {
        // The pause popup opens only when the current IngameScene reports it can pause; otherwise
        // the call does nothing.
        if(Singleton<SceneMgr>.Instance.FindSceneOfType<IngameScene>().IsIngameAndCanPause == false) {
            return;
        }
        Singleton<SceneMgr>.Instance.ShowScene<PausePopupScene>(true);
    }
    
    /// <summary>
    /// Disabling and enabling set two separate OGameMgr flags; enabling does not clear
    /// m_ignoreInputThisFrame.
    /// </summary>
    public void DisableAllGameTouches() {
        Singleton<OGameMgr>.Instance.m_ignoreInputThisFrame = true;
    }
    
    public void EnableAllGameTouches() {
        Singleton<OGameMgr>.Instance.m_enableInputNextFrame = true;
    }

    public void PopulateGameHackToBackdoor() {
        // gameDb is read once and captured by every button delegate below, so the buttons act on
        // the object present when they were registered.
        var gameDb = OG.Datastore.GameDb;

        OG.Backdoor.AddButton(" Earn 500 coin", delegate {
            var delta = 500;
            gameDb.totalCoinsEarned += delta;
            OGUtil.SendStatusToBackdoor(string.Format("Add {0} Coins, Total Coins: {1}", delta, gameDb.TotalCoins));
        });

        OG.Backdoor.AddButton(" Increase Highscore by 10", delegate {
            var delta = 10;
            // Goes through SetScore rather than writing highscore directly, the same route the
            // schema 2 migration uses.
            gameDb.SetScore(gameDb.highscore + delta);
            OGUtil.SendStatusToBackdoor(string.Format("Higt Score: {0}", gameDb.highscore));
        });

        OG.Backdoor.AddButton(" Unlock all cars", delegate {
            // Reset first so repeated presses do not duplicate ids; the result is every CarRewards
            // id followed by a space, e.g. "CAR_FLATBED CAR_VAN ... ".
            gameDb.unlockedRewards = string.Empty;
            foreach(var reward in OGKey.CarRewards) {
                gameDb.unlockedRewards += reward.m_rewardId + " ";
            }
            OGUtil.SendStatusToBackdoor("All cars unlocked");
        });

        OG.Backdoor.AddButton(" Get Double Coins Powerup (30s)", delegate {
            // Acquire then Start without a Stop first, unlike the promotion, which stops any
            // running powerup before acquiring.
            Singleton<DoubleCoinsMgr>.Instance.AcquirePowerup(30);
            Singleton<DoubleCoinsMgr>.Instance.StartPowerup();
            OGUtil.SendStatusToBackdoor("Double Coins Powerup (30s)");
        });

        OG.Backdoor.AddButton("Enable/Disable Egg Lock", delegate {
            var spinnyCar = SpinnyCar.Instance;
            spinnyCar.EggLockEnable = ! spinnyCar.EggLockEnable;
            OGUtil.SendStatusToBackdoor("Egg Lock Enabled = " + spinnyCar.EggLockEnable);
        });
    }

    public void HomeScene_OnShow() {
        OG.AdMgr.ShowBannerIfConditionsAndTimingOk();
        OG.CrossSell.ShowFullAdIfConditionsAndTimingOk();
    }
    
    /// <summary>
    /// Order on game over: banner refresh, progress analytics, then at most one popup, then a save
    /// to disk.
    /// </summary>
    public void GameMgr_GameOverAfterSetScore() {
        OG.AdMgr.RefreshBannerIfNeeded();

        OGAnalytics_OnNewHighscore();

        // The interstitial is tried only when no rate-us alert was shown, so the two never open
        // from the same game over.
        if(OGRateUs_ShowRateUsAlertWithConditions()) {
            
        } else if(OG.AdMgr.ShowInterstitialIfConditionsAndTimingOk()) {
            
        }
        
        OG.Datastore.SaveGameDbToDisk();
    }

    public void GameScene_GameStart() {
        OG.Engine.GameScene_GameStart();
    }

    public void GameScene_OnGameEnd() {
        OG.Engine.GameScene_OnGameEnd();
    }

    public void SettingScene_OnShow() {
        OG.Backdoor.ShowKnob();
    }

    public void SettingScene_OnClose() {
        OG.Backdoor.HideKnob();
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // Analytics Api
    public void OGAnalytics_OnCoinEarned(int coinsEarned, string earningSource) {
        OG.Engine.OGAnalytics_OnCoinEarned(coinsEarned, earningSource);
    }
    
    public void OGAnalytics_OnCoinSpent(int coinsSpent, string itemPurchased) {
        OG.Engine.OGAnalytics_OnCoinSpent(coinsSpent, itemPurchased);
    }
    
    public void OGAnalytics_Result_AfterRewardedCharacter(string characterName) {
        OG.Engine.OGAnalytics_Result_AfterRewardedCharacter(characterName);
    }
    
    public void OGAnalytics_CharShop_AfterBuyingCharacter(int coinSpent, string characterName) {
        OG.Engine.OGAnalytics_CharShop_AfterBuyingCharacter(coinSpent, characterName);
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // RateUs
    private bool OGRateUs_ShowRateUsAlertWithConditions() {

        // While the app is in review, the milestone logic is skipped and only the plain rate-us
        // check at the end runs.
        if(!OG.Remote.Config.InReview) {
            var scoreMilestones = new[] {25, 50, 75, 100, 150, 200};
            // Milestones are ascending, and the first one without its PlayerPrefs flag decides the
            // outcome. With 25 and 50 flagged and a session score of 60, the score falls short of
            // 75, so the method returns false without trying a popup. With a score of 80, the
            // popup is tried, and only SHOW_RATE_US_75 is marked, and only if it showed.
            for(int i = 0; i < scoreMilestones.Length; i++) {
                var playerKey = string.Format("SHOW_RATE_US_{0}", scoreMilestones[i]);
                if(PlayerPrefs.GetInt(playerKey, 0) == 0) {
                    if(OG.Datastore.GameDb.sessionScore >= scoreMilestones[i]) {
                        var popupRateUsAlert = Singleton<OGRateUs>.Instance.ShowIncentRateUsIfConditionsAndTimingOk();
                        if(popupRateUsAlert) {
                            PlayerPrefs.SetInt(playerKey, 1);
                            PlayerPrefs.Save();
                        }
                        // Returns whether the popup appeared, so the caller can skip the
                        // interstitial; a failed attempt leaves the flag unset for the next game
                        // over.
                        return popupRateUsAlert;
                    } else {
                        return false;
                    }
                }
            }
        }

        // Reached when in review or once all six milestone flags are set.
        return Singleton<OGRateUs>.Instance.ShowIncentRateUsIfConditionsAndTimingOk();
    }
    
    public void OnRateUs_WillRewardIncentive() {
        // The reward amount comes from remote config; coins are saved before the analytics event
        // is sent.
        OG.Datastore.GameDb.totalCoinsEarned += OG.Remote.Config.OGRateUsIncentCoins;
        OG.Datastore.SaveGameDbToDisk();

        OG.EngineDmz.OGAnalytics_OnCoinEarned(OG.Remote.Config.OGRateUsIncentCoins, "RateUsIncentive");
    }

    public void OGAdMgr_OnVideoComplete() {
        OG.Datastore.GameDb.totalCoinsEarned += OG.Remote.Config.OGAdMgrVideoAdIncentCoins;
        OG.Datastore.SaveGameDbToDisk();

        OG.EngineDmz.OGAnalytics_OnCoinEarned(OG.Remote.Config.OGAdMgrVideoAdIncentCoins, "VideoAdIncentive");
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // In-App-Purchase
    public List<OGIapProductData> OGIap_ProductDataList() {
        // A single non-consumable product whose price string is a literal here.
        var ret = new List<OGIapProductData>();
        ret.Add(new OGIapProductData() {
            productId = OGKey.OGIapRemoveAdId,
            isConsumable = false,
            priceString = "US$1.99"
        });
        return ret;
    }
    
    public void OGIap_OnPurchaseProductComplete(string productId, bool isSuccess) {
        // Only a successful result for the remove-ad id turns off banners, interstitials and
        // cross-sell full ads; failures and other ids are ignored without feedback.
        if(isSuccess && productId == OGKey.OGIapRemoveAdId) {
            OG.AdMgr.DisableBannerAndInterstitial();
            OG.CrossSell.DisableFullAd();
            Singleton<OGNativeHelper>.Instance.ShowAlert("Buy RemoveAd", "Success!", "OK", null);
        }
    }
    
    public void OGIap_OnRestoreProductComplete(string productId, bool isSuccess) {
        if(isSuccess && productId == OGKey.OGIapRemoveAdId) {
            OG.AdMgr.DisableBannerAndInterstitial();
            OG.CrossSell.DisableFullAd();
            Singleton<OGNativeHelper>.Instance.ShowAlert("Restore RemoveAd", "Success!", "OK", null);
        }
    }
    
    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // Analytics
    void OGAnalytics_OnNewHighscore() {
        // Called on every game over from GameMgr_GameOverAfterSetScore, regardless of the method's
        // name; it sends the last score and second-last highscore with the configured unit and
        // level intervals.
        OG.Analytics.EndlessProgressEvent(
            OG.Datastore.GameDb.lastScore,
            OG.Datastore.GameDb.secondLastHighscore,
            OGKeyTech.OGAnalyticsLevelUnit,
            OGKeyTech.OGAnalyticsEndlessLevelIntervals
            );
    }
    
    public void OGAnalytics_OnEveryMinute(int appTimeInMinute) {
        // Fires only at minutes listed in OGAnalyticsTuningIntervalsInMinutes, sending five design
        // events that share a prefix built from the minute padded by OGUtil.PadZero with width 5.
        if(OGKeyTech.OGAnalyticsTuningIntervalsInMinutes.Contains(appTimeInMinute)) {
            var prefixName = "AfterMin" + OGUtil.PadZero(appTimeInMinute, 5);
            OG.Analytics.DesignEvent(prefixName, "Character", "TotalCharactersBuy", OG.Datastore.GameDb.totalCharactersBuy);
            OG.Analytics.DesignEvent(prefixName, "Character", "TotalCharactersReward", OG.Datastore.GameDb.totalCharactersRewarded);
            OG.Analytics.DesignEvent(prefixName, "Coin", "TotalCoinsEarn", OG.Datastore.GameDb.totalCoinsEarned);
            OG.Analytics.DesignEvent(prefixName, "Coin", "TotalCoinsSpent", OG.Datastore.GameDb.totalCoinsSpent);
            OG.Analytics.DesignEvent(prefixName, "Score", "HighscoreReach", OG.Datastore.GameDb.highscore);
        }
    }
    
    
    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // Game Data
    
    public void InitGameDb() {
        // The version-1 markers are checked before isVirginDb, so such a database is patched from
        // schema 1 even if it is also flagged as virgin.
        if (OG.Datastore.GameDb.dsSchemaVersion == 1 || OG.Datastore.GameDb.dsDbVersion == 1) {
            OG.Datastore.GameDb.gameDbSchemaVersion = 1;
            PatchValuesForOldUsers();
        } else if (OG.Datastore.GameDb.isVirginDb) {
            InitValuesForNewUsers();
            // New users get current defaults and skip every migration step.
            OG.Datastore.GameDb.gameDbSchemaVersion = GameDb.LatestGameDbSchemaVersion;
        } else {
            PatchValuesForOldUsers();
        }
        
        PopulateReadOnlyData();
        
        // Cleared on every path and saved at once, so the next launch takes the patch path.
        OG.Datastore.GameDb.isVirginDb = false;
        OG.Datastore.SaveGameDbToDisk();
    }

    void InitValuesForNewUsers() {
        OG.Datastore.GameDb.activeCar = "CAR_XMAS_MINI";
        OG.Datastore.GameDb.doubleCoins = new DoubleCoinsDb();
    }

    void PatchValuesForOldUsers() {
        // Each pass applies the step for the current version, then increments it. Versions without
        // a case, and version 1, only advance. For example, a database at version 2 runs case 2,
        // which sets CAR_GHOST, and then case 3 if the latest version is above 3; case 3
        // overwrites the car with CAR_XMAS_MINI.
        while(OG.Datastore.GameDb.gameDbSchemaVersion < GameDb.LatestGameDbSchemaVersion) {
            switch(OG.Datastore.GameDb.gameDbSchemaVersion) {
            case 1: {
                break;
            }
            case 2: {
                OG.Datastore.GameDb.disableShopButtonNewBubble = false;

                if(OG.Datastore.GameDb.bestScore > 0) {
                    // Some values serialized only exist in a public field, and then needed migration 
                    // to the methods SetReward/SetScore.  In this code case we copy the value again.
                    OG.Datastore.GameDb.SetScore(OG.Datastore.GameDb.bestScore);
                }

                // Regardless, we need to set values that may not be default in the database
                OG.Datastore.GameDb.activeCar = "CAR_GHOST";
                break;
            }
            case 3: {
                // Carries the old sfx and bgm settings into the newer sound and music fields.
                OG.Datastore.GameDb.soundEnabled = OG.Datastore.GameDb.sfxEnabled;
                OG.Datastore.GameDb.musicEnabled = OG.Datastore.GameDb.bgmEnabled;
                OG.Datastore.GameDb.disableShopButtonNewBubble = false;
                OG.Datastore.GameDb.activeCar = "CAR_XMAS_MINI";
                OG.Datastore.GameDb.doubleCoins = new DoubleCoinsDb();
                break;
            }
            }

            OG.Datastore.GameDb.gameDbSchemaVersion++;
        }
    }

    void PopulateReadOnlyData() {
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // Promotions
    public void ActivateFreeXmasCoinDoublerIfConditionsOk() {
        // The promo is granted at most once per GameDb, and only while it is enabled remotely and
        // the current UTC time is not past the configured end time.
        if(OG.Datastore.GameDb.hasReceivedDoubleCoinsPromo) {
            return;
        }
        
        if(OG.Remote.Config.Promo_DoubleCoins_Enabled == false) {
            return;
        }
        
        if(DateTime.UtcNow > OG.Remote.Config.Promo_DoubleCoins_EndTimeUtc) {
            return;
        }
        
        Singleton<OGNativeHelper>.Instance.ShowAlert(
            OG.Remote.Config.Promo_DoubleCoins_PopupTitle,
            OG.Remote.Config.Promo_DoubleCoins_PopupMessage,
            OG.Remote.Config.Promo_DoubleCoins_PopupButton,
            null
            );
        
        // Any running powerup is stopped so the promo starts a fresh full duration.
        Singleton<DoubleCoinsMgr>.Instance.StopPowerup();
        Singleton<DoubleCoinsMgr>.Instance.AcquirePowerup(OG.Remote.Config.Promo_DoubleCoins_DurationInSeconds);
        Singleton<DoubleCoinsMgr>.Instance.StartPowerup();
        
        // Set on the in-memory GameDb only; this method does not save, so the flag persists with
        // the next SaveGameDbToDisk, such as the one at game over.
        OG.Datastore.GameDb.hasReceivedDoubleCoinsPromo = true;
    }
}
