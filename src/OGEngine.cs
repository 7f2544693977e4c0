/*
 * Starts up and wires together the game's engine services. InitPlugins first sets logging, then
 * initializes the core services (datastore, remote config, stats, native helper, backdoor). Only
 * when OGKey.EnableTech is set does it also initialize the tech services (analytics, cross-sell,
 * rate-us, ads, purchases and others), subscribing their events to handlers here or in
 * OG.EngineDmz. Each service's init has its own try/catch, so a throwing service is logged and the
 * next one still starts. Popup-style events from several services all go through ShowPopup and
 * ClosePopup, and OnApplicationPause forwards pause state using the same EnableTech split.
 * Analytics wrappers and a prefab helper that parents every engine prefab under one shared host
 * object complete the class.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

/// <summary>
/// Handlers below reach this component through OGEngine.Instance rather than this, so they act on
/// whichever instance the Singleton base exposes.
/// </summary>
public class OGEngine : Singleton<OGEngine> {

  // define our main game container name
  public const string MiriRaGameObjectName = "MiriRa";

	// define ourselves
  public static readonly string EngineVersion = "3.0.2";
  /// <summary>
  /// With the version above this reads "OGEngine-v3.0.2".
  /// </summary>
  public static readonly string EngineVersionString = "OGEngine-v" + EngineVersion;

  //##### Private variables...
  private bool enableFPSRecording = false;

  /// <summary>
  /// Logging flags are applied before any service Init so the init calls already log (or stay
  /// silent) as configured. Remote is initialized before cross-sell and rate-us, which read
  /// OG.Remote.Config values while initializing, and before the backdoor subscribes to its refresh
  /// delegate.
  /// </summary>
  public void InitPlugins() {
    OGKeyUtil.Init();
    EnableAllLogs(OGKey.EnableTechLogs);

    OGDatastoreInit();
    OGRemoteInit();
    OGStatsInit();
    OGNativeHelperInit();
    OGBackdoorInit();

    // When EnableTech is false none of these services are initialized, though EnableAllLogs still
    // set their log flags.
    if (OGKey.EnableTech) {
      OGAnalyticsInit();
      OGGoogleAnalyticsInit();
      OGCrossSellInit();
      OGRateUsInit();
      OGMatInit();
      OGIapInit();
      OGAdMgrInit();
      OGUpgradeInit();
      OGFacebookInit();
      OGGeoipInit();
      OGDemoGameInit();
      OGAppNoticeInit();
    }

    // Runs last, after OGBackdoorInit has initialized the backdoor and attached its show, hide and
    // authorized handlers.
    if (OGKeyTech.OpenBackdoorOnStartup) {
      Singleton<OGBackdoor>.Instance._OpenBackdoorWithoutAuthenication();
    }
  }

  /// <summary>
  /// Sets the flag on every service, including the tech services that InitPlugins skips when
  /// EnableTech is false.
  /// </summary>
  private void EnableAllLogs(bool enableLogs) {
    OG.Datastore.LogEnabled     = enableLogs;
    OG.Remote.LogEnabled        = enableLogs;
    OG.Stats.LogEnabled         = enableLogs;
    OG.NativeHelper.LogEnabled  = enableLogs;
    OG.Backdoor.LogEnabled      = enableLogs;

    OG.Analytics.LogEnabled       = enableLogs;
    OG.GoogleAnalytics.LogEnabled = enableLogs;
    OG.CrossSell.LogEnabled       = enableLogs;
    OG.RateUs.LogEnabled          = enableLogs;
    OG.Mat.LogEnabled             = enableLogs;
    OG.Iap.LogEnabled             = enableLogs;
    OG.AdMgr.LogEnabled           = enableLogs;
    OG.Upgrade.LogEnabled         = enableLogs;
    OG.Facebook.LogEnabled        = enableLogs;
    OG.Geoip.LogEnabled           = enableLogs;
    OG.DemoGame.LogEnabled        = enableLogs;
    OG.AppNotice.LogEnabled       = enableLogs;
  }

  private void OGDatastoreInit() {
    try {
      OG.Datastore.Init();       // will create game db if needed
      // Shares the try block with Datastore.Init, so if that throws, the game db step is skipped
      // as well.
      OG.EngineDmz.InitGameDb();
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGStatsInit() {
    try {
      OG.Stats.Init();
      // Subscriptions use +=, so calling InitPlugins a second time would attach each handler twice
      // and run it twice per tick.
      OG.Stats.onEverySecondDelegate += OnEverySecond;
      OG.Stats.onEveryMinuteDelegate += OnEveryMinute;
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGNativeHelperInit() {
    try {
      Singleton<OGNativeHelper>.Instance.Init();
      Singleton<OGNativeHelper>.Instance.onAppStoreCloseDelegate += OGNativeAppStore_OnInAppAppStoreClosed;
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGRemoteInit() {
    try {
      OG.Remote.Init(OGKey.Sku, OGKeyTech.OGServerHostName);
      OG.Remote.onRemoteConfigRefreshedDelegate += OGRemote_OnRemoteConfigRefreshed;
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGBackdoorInit() {
    try {
      // Every later step in this block, including the show, hide and authorized handlers, is
      // skipped if Init or SetKnobTextColor throws.
      OG.Backdoor.Init(BackdoorKnobPosition.TopRight);
      OG.Backdoor.SetKnobTextColor(Color.black);
      OG.Backdoor.onBackdoorAuthorizedDelegate    += OGBackdoor_OnBackdoorAuthorized;
      OG.Backdoor.onBackdoorShowDelegate          += OGBackdoor_OnBackdoorShow;
      OG.Backdoor.onBackdoorHideDelegate          += OGBackdoor_OnBackdoorHide;
      // A second subscriber on the delegate OGRemoteInit already used; both handlers run on each
      // refresh.
      OG.Remote.onRemoteConfigRefreshedDelegate   += OGBackdoor_OnRemoteConfigRefreshed;
      // The knob is shown only in debug builds; otherwise the backdoor stays hidden at startup.
      if (OGKeyTech.IsDebug) 
        OG.Backdoor.ShowKnob();

    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGAnalyticsInit() {
    try {
      OG.Analytics.Init(OGKeyTech.OGAnalyticsGameKeyIOS, 
                        OGKeyTech.OGAnalyticsSecretKeyIOS, 
                        OGKeyTech.OGAnalyticsGameKeyAndroid, 
                        OGKeyTech.OGAnalyticsSecretKeyAndroid,
                        OGKeyTech.OGAnalyticsCustomDimension01,
                        null,
                        null,
                        OGKeyTech.OGAnalyticsResourceCurrencies,
                        OGKeyTech.OGAnalyticsResourceItemTypes);
      // The analytics per-minute handler is driven by the Stats minute tick rather than a timer of
      // its own.
      OG.Stats.onEveryMinuteDelegate += OG.EngineDmz.OGAnalytics_OnEveryMinute;
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGGoogleAnalyticsInit() {
    try {
      Singleton<OGGoogleAnalytics>.Instance.Init(OGKeyTech.OGGoogleAnalyticsIOSTrackingId, OGKeyTech.OGGoogleAnalyticsAndroidTrackingId, true, true);
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGCrossSellInit() {
    try {
      // In debug the hour threshold is 0; otherwise it comes from remote config, e.g. a remote
      // value of 24 is passed as 24.
      OG.CrossSell.Init(OGKey.Sku, 
                        OGKeyTech.OGServerHostName, 
                        "live", 
                        OGKeyTech.IsDebug ? 0 : OG.Remote.Config.OGCrossSellDownloadConfigOnlyAfterXHours);
      OG.CrossSell.onAdPopupDelegate            += OnCrossSellAdPopup;
      OG.CrossSell.onCrossButtonClickedDelegate += OnCrossSellCrossButtonClicked;
      OG.CrossSell.onTickButtonClickedDelegate  += OnCrossSellTickButtonClicked;
      OG.CrossSell.onAppInstalledDelegate       += OnCrossSellAppInstalled;
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGRateUsInit() {
    try {
      // The four incentivized texts are format templates filled with the remote coin amount: a
      // template "Earn {0} coins" with 50 coins becomes "Earn 50 coins". A malformed template
      // throws FormatException into the catch, and the three delegate subscriptions below are then
      // skipped.
      Singleton<OGRateUs>.Instance.Init(OGKey.Sku,
                                        OGKeyTech.IOSAppId, 
                                        OGKeyTech.AndroidPackageName, 
                                        OGKeyTech.OGServerHostName,
                                        OG.Remote.Config.OGRateUsMaxNumOfFeedbackPrompt,
                                        OGKeyTech.AskTitleInReview,
                                        OGKeyTech.AskMessageInReview,
                                        OGKeyTech.ThankTitleInReview,
                                        OGKeyTech.ThankMessageInReview,
                                        OGKeyTech.AskTitleNonIncent, 
                                        OGKeyTech.AskMessageNonIncent, 
                                        OGKeyTech.ThankTitleNonIncent, 
                                        OGKeyTech.ThankMessageNonIncent, 
                                        string.Format(OGKeyTech.AskTitleIncent, OG.Remote.Config.OGRateUsIncentCoins),
                                        string.Format(OGKeyTech.AskMessageIncent, OG.Remote.Config.OGRateUsIncentCoins),
                                        string.Format(OGKeyTech.ThankTitleIncent, OG.Remote.Config.OGRateUsIncentCoins),
                                        string.Format(OGKeyTech.ThankMessageIncent, OG.Remote.Config.OGRateUsIncentCoins));
      Singleton<OGRateUs>.Instance.onRateUsAlertClosedDelegate  += OnRateUsAlertClosed;
      Singleton<OGRateUs>.Instance.onRateUsAlertShownDelegate   += OnRateUsAlertShown;
      Singleton<OGRateUs>.Instance.onRateUsTutorialClosedDelegate += OnRateUsTutorialClosed;
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGMatInit() {
    try {
      OG.Mat.Init();
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGIapInit() {
    try {
      // The product list comes from the game layer and must be built before Iap.Init, which
      // receives it.
      List<OGIapProductData> iapProductDataList = OG.EngineDmz.OGIap_ProductDataList();
      OG.Iap.Init(OGKeyTech.OGIapAndroidInAppBillingBase64EncodedRSAPublicKey, iapProductDataList);
      OG.Iap.OnPurchaseProductComplete += OG.EngineDmz.OGIap_OnPurchaseProductComplete;
      OG.Iap.OnRestoreProductComplete += OG.EngineDmz.OGIap_OnRestoreProductComplete;
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGAdMgrInit() {
    try {
      OG.AdMgr.Init(OGAdPosition.BottomCentered);

      Singleton<OGAdMgr>.Instance.OnBannerClick         += OGAdMgr_OnBannerClicked;
      Singleton<OGAdMgr>.Instance.OnVideoComplete       += OG.EngineDmz.OGAdMgr_OnVideoComplete;
      Singleton<OGAdMgr>.Instance.OnInterstitialShow    += OGAdMgr_OnInterstitialShow;
      Singleton<OGAdMgr>.Instance.OnInterstitialHide    += OGAdMgr_OnInterstitialHide;
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGUpgradeInit() {
    try {
      OG.Upgrade.Init();
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGFacebookInit() {
    try {
  		// With no Facebook app id configured, Facebook is neither initialized nor given handlers.
  		if (!string.IsNullOrEmpty(OGKeyTech.FacebookAppID)) {
	    	OG.Facebook.Init();

        // These use = instead of +=, so each assignment replaces any handler set earlier on that
        // delegate. Read-permission and publish-permission logins share one handler.
        OG.Facebook.onReadPermissionLoginCompleteDelegate         = OGFacebook_OnLoginComplete;
        OG.Facebook.onPublishPermissionLoginCompleteDelegate      = OGFacebook_OnLoginComplete;
        OG.Facebook.onLogoutCompleteDelegate                      = OGFacebook_OnLogoutComplete;
        OG.Facebook.onScorePostMeCompleteDelegate                 = OGFacebook_OnScorePostMeComplete;
        OG.Facebook.onScoreGetMeAndFriendsCompleteDelegate        = OGFacebook_OnScoreGetMeAndFriendsComplete;
        OG.Facebook.onScoreDeleteMeCompleteDelegate               = OGFacebook_OnScoreDeleteMeComplete;
        OG.Facebook.onSendInviteRequestCompleteDelegate           = OGFacebook_OnSendInviteRequestComplete;
        OG.Facebook.OnSendAndShareCustomStoryCompleteDelegate     = OGFacebook_SendAndShareCustomStory;
        OG.Facebook.onRefreshGiftRequestsCompleteDelegate         = OGFacebook_OnRefreshGiftRequestsComplete;
        OG.Facebook.onReceiveGiftCompleteDelegate                 = OGFacebook_OnReceiveGiftComplete;
        OG.Facebook.onSendGiftRequestCompleteDelegate             = OGFacebook_OnSendGiftRequestComplete;
        OG.Facebook.onSendAskforRequestCompleteDelegate           = OGFacebook_OnSendAskforRequestComplete;
        OG.Facebook.onReplyAskforRequestCompleteDelegate          = OGFacebook_OnReplyAskforRequestComplete;
  		}
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGGeoipInit() {
    try {
      OG.Geoip.Init();
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGDemoGameInit() {
    try {
      OG.DemoGame.Init();
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  private void OGAppNoticeInit() {
    try {
      Singleton<OGAppNotice>.Instance.Init();
    } catch (System.Exception ex) {
      UnityEngine.Debug.LogError("Exception caught: " + ex.ToString());
    }
  }

  // ##### Our Handler(s)
  
  // ##### Normal Handler
  public void ShowPopup() {
    // ShowPopup and ClosePopup are a pair with no counter: one ClosePopup undoes any number of
    // earlier ShowPopup calls.
    Singleton<OGEngineDmz>.Instance.DisableAllGameTouches();
    OG.AdMgr.HideBanner();
  }

  public void ClosePopup() {
    Singleton<OGEngineDmz>.Instance.EnableAllGameTouches();
    // Leaves the decision to AdMgr instead of forcing the banner back after every popup.
    OG.AdMgr.ShowBannerIfConditionsAndTimingOk();
  }

  public void GameScene_GameStart() {
    // our own specific business logic which has no relation to Mainframe (MF)
    if(enableFPSRecording) {
      // Logging is switched on before recording begins so the recording itself is logged.
      OGFpsRecorder.Instance.LogEnabled = true;
      OGFpsRecorder.Instance.BeginRecording();
    }
  }

  public void GameScene_OnGameEnd() {
    // our own specific business logic which has no relation to Mainframe (MF)
    if(enableFPSRecording) {
      // If recording was disabled mid-game, the Disable button has already stopped it and this
      // check is false.
      OGFpsRecorder.Instance.StopRecording();
    }
  }

  // ##### Other Delegates
  void OnEverySecond(int appTimeInSecond) {
  }

  /// <summary>
  /// Empty; subscribed to the Stats tick in OGStatsInit.
  /// </summary>
  void OnEveryMinute(int appTimeInMinute) {
  }

  void OGNativeAppStore_OnInAppAppStoreClosed() {
  }

  /// <summary>
  /// Empty; subscribed in OGRemoteInit. Backdoor refresh handling is in the next handler.
  /// </summary>
  void OGRemote_OnRemoteConfigRefreshed(bool isNewVersion) {
  }

  void OGBackdoor_OnRemoteConfigRefreshed(bool isNewVersion) {
    // The backdoor's displayed source and version change only when the refresh brought a new
    // config version.
    if (isNewVersion) {
      Singleton<OGBackdoor>.Instance.SetRemoteConfigVersion(OG.Remote.Config.ConfigSource, OG.Remote.Config.ConfigVersion);
    }
  }

  void OGBackdoor_OnBackdoorShow() {
  	OGEngine.Instance.ShowPopup();
  }

  void OGBackdoor_OnBackdoorHide() {
  	OGEngine.Instance.ClosePopup();
  }

  void OGBackdoor_OnBackdoorAuthorized() {
    // Buttons are added only once the backdoor reports authorization, and the spacing is added
    // after them.
    PopulateBackdoorButtons();
    // add some spacing to prevent accidental clicking on the mainframe PROXY buttons
    for (int i = 0; i < 10; i++) 
      OG.Backdoor.AddSpacing();
  }

  /// <summary>
  /// Cross-sell ad opening and its two buttons mirror the ShowPopup and ClosePopup pair.
  /// </summary>
  void OnCrossSellAdPopup() {
  	OGEngine.Instance.ShowPopup();
  }

  void OnCrossSellCrossButtonClicked() {
  	OGEngine.Instance.ClosePopup();
  }

  void OnCrossSellTickButtonClicked() {
  	OGEngine.Instance.ClosePopup();
  }

  void OnCrossSellAppInstalled(List<CsApp> newInstalledCsApps) {
  }

  void OnRateUsAlertShown() {
  	OGEngine.Instance.ShowPopup();
  }

  /// <summary>
  /// Cases: isYes false closes the popup whatever isIncent is; isYes and isIncent both true
  /// requests the reward without closing; isYes true and isIncent false does neither here.
  /// </summary>
  void OnRateUsAlertClosed(bool isYes, bool isIncent) {
    if (!isYes) 
      OGEngine.Instance.ClosePopup();

    if (isYes && isIncent) OG.EngineDmz.OnRateUs_WillRewardIncentive();
  }

  void OnRateUsTutorialClosed() {
  	OGEngine.Instance.ClosePopup();
  }

  void OGAdMgr_OnBannerClicked() {
    // A banner click pauses the game through the game layer.
    OG.EngineDmz.GoToPauseGame();
  }
  
  void OGAdMgr_OnInterstitialShow() {
  	OGEngine.Instance.ShowPopup();
  }
  
  void OGAdMgr_OnInterstitialHide() {
  	OGEngine.Instance.ClosePopup();
  }

// ##### Facebook
  void OGFacebook_OnLoginComplete() {
  	// Logs only when Facebook logging is on; the three state flags are read after the login
  	// completes.
  	if (OG.Facebook.LogEnabled)
  		UnityEngine.Debug.Log("OGFacebook_OnLoginComplete: IsAppLoggedIn = " + OG.Facebook.IsAppLoggedIn + ", IsGetReadPermission = " + OG.Facebook.IsGetReadPermission + ", IsGetPublishPermission = " + OG.Facebook.IsGetPublishPermission);
  }

  void OGFacebook_OnLogoutComplete() {
  	if (OG.Facebook.LogEnabled)
  	UnityEngine.Debug.Log("OGFacebook_OnLogoutComplete: IsAppLoggedIn = " + OG.Facebook.IsAppLoggedIn + ", IsGetReadPermission = " + OG.Facebook.IsGetReadPermission + ", IsGetPublishPermission = " + OG.Facebook.IsGetPublishPermission);
  }

  void OGFacebook_OnScorePostMeComplete(bool isSuccess) {
  	if (OG.Facebook.LogEnabled)
    UnityEngine.Debug.Log("OGFacebook_OnScorePostMeComplete:isSuccess = " + isSuccess);
  }

  void OGFacebook_OnScoreGetMeAndFriendsComplete(bool isSuccess) {
  	if (OG.Facebook.LogEnabled)
    UnityEngine.Debug.Log("OGFacebook_OnScoreGetMeAndFriendsComplete:isSuccess = " + isSuccess);
  }

  void OGFacebook_OnScoreDeleteMeComplete(bool isSuccess) {
  	if (OG.Facebook.LogEnabled)
    UnityEngine.Debug.Log("OGFacebook_OnScoreDeleteMeComplete:isSuccess = " + isSuccess);
  }

  void OGFacebook_OnSendInviteRequestComplete(bool isSuccess) {
  	if (OG.Facebook.LogEnabled)
    UnityEngine.Debug.Log("OGFacebook_OnSendInviteRequestComplete:isSuccess = " + isSuccess);
  }

  void OGFacebook_SendAndShareCustomStory(bool isSuccess) {
  	if (OG.Facebook.LogEnabled)
    UnityEngine.Debug.Log("OGFacebook_SendAndShareCustomStory:isSuccess = " + isSuccess);
  }

  void OGFacebook_OnRefreshGiftRequestsComplete(bool isSuccess) {
  	if (OG.Facebook.LogEnabled)
    UnityEngine.Debug.Log("OGFacebook_OnRefreshGiftRequestsComplete:isSuccess = " + isSuccess);
  }

  void OGFacebook_OnReceiveGiftComplete(List<string> objectId) {
  	if (OG.Facebook.LogEnabled) {
      // Null and empty lists both log "no gift received"; the loop below then runs only for a
      // non-null list.
      if (objectId == null || objectId.Count == 0)
        UnityEngine.Debug.Log("OGFacebook_OnReceiveGiftComplete: no gift received");
      
      // Iterates over a ToArray copy, so the loop walks a snapshot of the list.
      if (objectId != null)
        foreach (string eachObjectId in objectId.ToArray())
          UnityEngine.Debug.Log("OGFacebook_OnReceiveGiftComplete: gift received objectId = " + eachObjectId);
    }
  }

  void OGFacebook_OnSendGiftRequestComplete(bool isSuccess) {
  	if (OG.Facebook.LogEnabled)
    UnityEngine.Debug.Log("OGFacebook_OnSendGiftRequestComplete:isSuccess = " + isSuccess);
  }

  void OGFacebook_OnSendAskforRequestComplete(bool isSuccess) {
  	if (OG.Facebook.LogEnabled)
    UnityEngine.Debug.Log("OGFacebook_OnSendAskforRequestComplete:isSuccess = " + isSuccess);
  }

  void OGFacebook_OnReplyAskforRequestComplete(bool isSuccess) {
  	if (OG.Facebook.LogEnabled)
    UnityEngine.Debug.Log("OGFacebook_OnReplyAskforRequestComplete:isSuccess = " + isSuccess);
  }
  // ##### End Of Facebook
  // ##### Helper
  private void PopulateBackdoorButtons() {
    // Order of sections: kit tools, FPS toggles, game hacks, then each service's own backdoor
    // entries.
    OG.Backdoor.AddTitle("[ OGStarterKit ]");
    OG.Backdoor.AddButton("Print OGConstant", OGKeyUtil._PrintOGConstant);

    // The lambdas change the engine field, so the toggles take effect at the next game start and
    // end.
    OG.Backdoor.AddButton("Enable Record FPS", () => {
      enableFPSRecording = true;
      OGFpsRecorder.Instance.EnableOnScreenDisplay(true);
    });

    OG.Backdoor.AddButton("Disable Record FPS", () => {
      enableFPSRecording = false;
      OGFpsRecorder.Instance.EnableOnScreenDisplay(false);
			// Disabling also stops a recording in progress, because GameScene_OnGameEnd will no
			// longer do so once the flag is false.
			OGFpsRecorder.Instance.StopRecording();
    });

    // ##### Our Game Specific items
    OG.Backdoor.AddTitle("[ Game Hack ]");
    // Game-specific entries go in right after the "[ Game Hack ]" title and before the service
    // registrations.
    OG.EngineDmz.PopulateGameHackToBackdoor();
    // ##### End - Our Game Specific items

    OG.Datastore._RegisterBackdoor();
    OG.Remote._RegisterBackdoor();
    OG.NativeHelper._RegisterBackdoor();

    // Tech services register backdoor entries only when they were initialized; AppNotice is
    // initialized but registers none here.
    if (OGKey.EnableTech) {
      OG.Analytics._RegisterBackdoor();
      Singleton<OGGoogleAnalytics>.Instance._RegisterBackdoor();
      OG.CrossSell._RegisterBackdoor();
      OG.RateUs._RegisterBackdoor();
      OG.Mat._RegisterBackdoor();
      OG.Iap._RegisterBackdoor();
      OG.AdMgr._RegisterBackdoor();
      OG.Upgrade._RegisterBackdoor();
      OG.Facebook._RegisterBackdoor();
      OG.Geoip._RegisterBackdoor();
      OG.DemoGame._RegisterBackdoor();
    }
	}
  // ##### End Of Helper

  // ##### Analytics Wrapper
  public void OGAnalytics_OnCoinEarned(int coinsEarned, string earningSource) {
    // Zero or negative amounts are dropped, so no resource event is sent for them.
    if (coinsEarned > 0)
      OG.Analytics.ResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Coin", coinsEarned, "CoinEarn", earningSource);
  }

  public void OGAnalytics_OnCoinSpent(int coinsSpent, string itemPurchased) {
    // Same zero and negative guard as earnings, but posted as a Sink flow.
    if (coinsSpent > 0) 
      OG.Analytics.ResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink, "Coin", coinsSpent, "CoinSpent", itemPurchased);
  }

  public void OGAnalytics_Result_AfterRewardedCharacter(string characterName) {
    // string.Format("{0}", x) turns a null characterName into an empty string instead of passing
    // null along.
    OG.Analytics.ResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Character", 1, "CharacterReward", string.Format("{0}", characterName));
    // The first argument joins a fixed prefix and the name, e.g. "Ninja" gives
    // "CharacterShop.RewardCharacter.Ninja".
    OG.Analytics.DesignEventOnlyOnce("CharacterShop.RewardCharacter." + characterName, "CharacterShop", "RewardCharacter", string.Format("{0}", characterName), OG.Stats.AppTimeInSeconds);
    OG.Analytics.DesignEventOnlyOnce("CharacterShop.Own."   + characterName, "CharacterShop", "Own", string.Format("{0}", characterName), OG.Stats.AppTimeInSeconds);
  }

  /// <summary>
  /// This posts coinSpent under the Sink flow type, as OGAnalytics_OnCoinSpent does. The amount is
  /// not checked for zero.
  /// </summary>
  public void OGAnalytics_CharShop_AfterBuyingCharacter(int coinSpent, string characterName) {
    OG.Analytics.ResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink, "Coin", coinSpent, "CoinSpent", string.Format("{0}", characterName));
    // A purchase also records one Character entering as a Source, under "CharacterBuy" rather than
    // "CharacterReward".
    OG.Analytics.ResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Character", 1, "CharacterBuy", string.Format("{0}", characterName));
    OG.Analytics.DesignEventOnlyOnce("CharacterShop.BuyCharacter." + characterName,   "CharacterShop", "BuyCharacter",   string.Format("{0}", characterName),    OG.Stats.AppTimeInSeconds);
    // Unlike the reward path, "Own" is sent through DesignEventSplitNTimes, with no concatenated
    // event id.
    OG.Analytics.DesignEventSplitNTimes("CharacterShop", "Own",   string.Format("{0}", characterName),    OG.Stats.AppTimeInSeconds);
  }
  // ##### End Of Analytics

  // ##### Mono Functions
  void OnApplicationPause(bool pauseStatus) {
    // Nothing extra happens on pause; on resume in debug builds the scene is scanned for missing
    // scripts.
    if (pauseStatus) {
    } else {
      if (OGKeyTech.IsDebug)
        OGKeyUtil.FindMissingScriptInAllGameObjects();
    }

    // Core services always receive pause state. Tech services receive it only with EnableTech, and
    // Iap, GoogleAnalytics, Facebook, Geoip, DemoGame and Backdoor are not forwarded it here.
    OG.Datastore._OnApplicationPause(pauseStatus);
    OG.Stats._OnApplicationPause(pauseStatus);
    OG.NativeHelper._OnApplicationPause(pauseStatus);
    OG.Remote._OnApplicationPause(pauseStatus);

    if (OGKey.EnableTech) {
      OG.Analytics._OnApplicationPause(pauseStatus);
      OG.CrossSell._OnApplicationPause(pauseStatus);
      OG.RateUs._OnApplicationPause(pauseStatus);
      OG.Mat._OnApplicationPause(pauseStatus);
      OG.AdMgr._OnApplicationPause(pauseStatus);
      OG.Upgrade._OnApplicationPause(pauseStatus);
      Singleton<OGAppNotice>.Instance._OnApplicationPause(pauseStatus);
    }
  }
  // ##### End Of Mono Functions

  // ##### Tools
  public GameObject InstantiateEnginePrefab(string prefabName) {
    // Resources.Load takes a path relative to a Resources folder and returns null when nothing is
    // found.
    UnityEngine.Object resource = Resources.Load(prefabName);
    // The as cast yields null when the loaded asset is not a GameObject, so that case ends in the
    // same error path.
    GameObject prefab = resource == null ? null : Instantiate(resource) as GameObject;
    if (prefab == null) {
      UnityEngine.Debug.LogErrorFormat("[ OGUtil ] Failed to instantiate prefab ({0}), kindly check {0} exist in Resources folder.", prefabName);
      // Callers get null on failure and must check it.
      return null;
    }
    // Overwrites the "(Clone)" suffix Unity adds, so the instance carries the plain prefab name.
    prefab.name = prefabName;

    // since player may not have drag in MiriRa prefab
    // if so, we will create a game object <MiriRa> for all our prefab to be host under it
    GameObject miriRa = GameObject.Find (MiriRaGameObjectName); 

    // GameObject.Find returns only active objects, so an inactive host with this name leads to a
    // second one being created.
    if (miriRa == null) {
      miriRa        = new GameObject();
      miriRa.name   = MiriRaGameObjectName;
    }

    // SetParent keeps world position by default, so the prefab's world placement is unchanged by
    // reparenting.
    prefab.transform.SetParent(miriRa.transform);

    return prefab;
  }
  // ##### End Of Tools
}
