/*
 * Holds the app's fixed build settings as static readonly fields, grouped by feature: identity and
 * store links, analytics tables, rating-prompt texts, ad network ids, upgrade dialog texts and
 * Xcode build lists. OGAdAdmob reads the Admob ids from here, and RemoteConfigTech copies
 * IOSAppVersion as a default. The static OG class at the end collects one instance of each
 * manager, which OGAdAdmob uses to reach OG.AdMgr. Static fields are initialized in textual order,
 * so a field may only build on those declared above it.
 */
using UnityEngine;
using System.Collections.Generic;

public class OGKeyTech {
    /// <summary>
    /// All four switches are off; being readonly, they change only by editing here, never at
    /// runtime.
    /// </summary>
    public static readonly bool IsDebug = false;
    public static readonly bool SimulateWeakInternet = false;
    public static readonly bool OpenBackdoorOnStartup = false;
    public static readonly bool IgnoreIOSInReviewFlag = false;
    
    public static readonly string OGServerHostName = "https://ogserver.example";

    /// <summary>
    /// BundleId and DeepLinkScheme append OGKey.Sku, so each SKU gets its own identifiers.
    /// AndroidPackageName and both Google Play links reuse BundleId. If this moved below a field
    /// that reads it, that reader would see null, and the concatenation would silently drop the id.
    /// </summary>
    public static readonly string BundleId = "com.rentelor." + OGKey.Sku;
    public static readonly string DeepLinkScheme = "comrentelor" + OGKey.Sku;
    public static readonly int DeepLinkSchemeIndex = 1;
    /// <summary>
    /// Built from DeepLinkSchemeIndex just above, passed to OGUtil.PadZero with a width of 4, so
    /// changing the index changes this scheme too.
    /// </summary>
    public static readonly string DeepLinkSchemeIOS9Index = "comrentelor" + OGUtil.PadZero(DeepLinkSchemeIndex, 4);

    public static readonly string IOSAppVersion = "4.1";
    public static readonly int IOSBuildNumber = 10;
    public static readonly string IOSAppId = "YOUR_IOS_APP_ID";

    public static readonly string AndroidAppVersion = "4.1";
    public static readonly int AndroidBuildNumber = 11;
    public static readonly string AndroidPackageName = BundleId;

    public static readonly string AppStoreTitle = "Egg Car - Don't Drop the Egg!";

    public static readonly int GameFps = 60;
    
    /// <summary>
    /// Both take the Android values with no platform switch, so BuildNumber is 11 everywhere while
    /// IOSBuildNumber stays 10.
    /// </summary>
    public static readonly string AppVersion = AndroidAppVersion;
    public static readonly int BuildNumber = AndroidBuildNumber;

    /// <summary>
    /// The one field in the class that isn't readonly, so other code may change it at runtime.
    /// </summary>
    public static bool isPortrait = true;
    
    // ==========================================================================

    public static readonly string ItunesLinkForWeb = "https://itunes.apple.com/us/app/id" + IOSAppId + "?mt=8";
    /// <summary>
    /// Both iTunes links embed IOSAppId from above. The https form opens in a browser; the
    /// itms-apps form opens the App Store app on a device.
    /// </summary>
    public static readonly string ItunesLinkForIOSDevice = "itms-apps://itunes.apple.com/us/app/id" + IOSAppId + "?mt=8";

    public static readonly string GooglePlayLinkForWeb = "https://play.google.com/store/apps/details?id=" + BundleId;
    /// <summary>
    /// The market scheme opens the Play Store app directly, where the https link above needs a
    /// browser.
    /// </summary>
    public static readonly string GooglePlayLinkForAndroidDevice = "market://details?id=" + BundleId;
    
    public static readonly string OGNativeShareMessage = "EGG-cellent! I reached {0} meters in #EggCar! #ios #android #game";
    public static readonly string OGNativeShareUrl = "https://share.example/eggcar";

    // ============================================
    // OGAnalytics Tech
    // ============================================

    // iOS release key / secret key
    public static readonly string OGAnalyticsGameKeyIOS = "YOUR_OGANALYTICS_IOS_GAME_KEY";
    public static readonly string OGAnalyticsSecretKeyIOS = "YOUR_OGANALYTICS_IOS_SECRET_KEY";

    // Android release key / secret key
    public static readonly string OGAnalyticsGameKeyAndroid = "YOUR_OGANALYTICS_ANDROID_GAME_KEY";
    public static readonly string OGAnalyticsSecretKeyAndroid = "YOUR_OGANALYTICS_ANDROID_SECRET_KEY";

    /// <summary>
    /// Four currencies and six item types. Readonly fixes only the array reference, so elements can
    /// still be overwritten.
    /// </summary>
    public static readonly string[] OGAnalyticsResourceCurrencies = {"Coin", "Character", "CrossSellApp", "Minute"};
    public static readonly string[] OGAnalyticsResourceItemTypes = {"CoinEarn", "CoinSpent", 
        "CharacterBuy", "CharacterReward",
        "AppCrossed", "AppTimeInMins"};

	/// <summary>
	/// Fifteen ascending thresholds in minutes, from 1 up to 1200 (20 hours). Add or Remove
	/// anywhere would change this shared list for every reader.
	/// </summary>
	public static readonly List<int> OGAnalyticsTuningIntervalsInMinutes = new List<int>(new int[] {1, 3, 5, 10, 15, 20, 25, 30, 60, 120, 180, 240, 300, 600, 1200});
    
    /// <summary>
    /// Twenty labels, v01 to v20. RemoteConfigTech's default OGAnalyticsABTestVersion is the first
    /// of them.
    /// </summary>
    public static readonly string[] OGAnalyticsCustomDimension01 = {"v01", "v02", "v03", "v04", "v05", "v06", "v07", "v08", "v09", "v10",
                                                                    "v11", "v12", "v13", "v14", "v15", "v16", "v17", "v18", "v19", "v20"};
    
    public static readonly string OGAnalyticsLevelUnit = "Meter";
    /// <summary>
    /// Thirteen checkpoints in the Meter unit above: every 5 up to 50, then every 50 up to 200.
    /// </summary>
    public static readonly int[] OGAnalyticsEndlessLevelIntervals = new int[] {5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 100, 150, 200};

    /// <summary>
    /// Holds the same fifteen values as the analytics list above, but as a separate List, so
    /// changing one leaves the other as it is.
    /// </summary>
    public static readonly List<int> DemoGameAnalyticsTuningIntervalsInMinutes = new List<int>(new int[] {1, 3, 5, 10, 15, 20, 25, 30, 60, 120, 180, 240, 300, 600, 1200});

    // ============================================
    // Rate Us Tech
    // ============================================
    
    // For In Review
    public static readonly string AskTitleInReview = "Love This Game?";
    public static readonly string AskMessageInReview = "Rate us, please?  :)";
    public static readonly string ThankTitleInReview = "Greatly Appreciated!";
    public static readonly string ThankMessageInReview = "Thank you for your kind rating!";
    
    // For Non Incent in Production
    public static readonly string AskTitleNonIncent = "Love This Game?";
    public static readonly string AskMessageNonIncent = "Rate us 5★, please?  :)";
    public static readonly string ThankTitleNonIncent = "Greatly Appreciated!";
    public static readonly string ThankMessageNonIncent = "Thank you for your kind rating!";
    
    // For Incent in Production
    public static readonly string AskTitleIncent = "One Time Offer";
    /// <summary>
    /// The {0} slots take the coin count. With RemoteConfigTech's default OGRateUsIncentCoins of
    /// 250, the thank title reads "250 Free Coins". The \n\n puts a blank line before the offer
    /// limit.
    /// </summary>
    public static readonly string AskMessageIncent = "Rate Us 5★ and get {0} FREE coins instantly!\n\nOffer limited to this prompt only";
    public static readonly string ThankTitleIncent = "{0} Free Coins";
    public static readonly string ThankMessageIncent = "Thank you for your kind rating! We have added {0} free coins for you.";
    
    // For Feedback
    public static readonly string FeedbackPrefillMessage = "This game should've ...";

	// ============================================
	// IAP Tech
	// ============================================
	
	public static readonly string OGIapAndroidInAppBillingBase64EncodedRSAPublicKey = "YOUR_GOOGLE_PLAY_BASE64_RSA_PUBLIC_KEY";

    // ============================================
    // OGAdMgr Tech
    // ============================================

    public static readonly string FacebookAppID = "YOUR_FACEBOOK_APP_ID";
    public static readonly string FacebookAppNamespace = "comrenteloreggcar";

    /// <summary>
    /// Both delays are 40 seconds, kept as separate fields so interstitials and videos can be set
    /// apart.
    /// </summary>
    public static readonly int InterstitialFailReloadTimeIntervalInSecs = 40;
    public static readonly int VideoFailReloadTimeIntervalInSecs = 40;

    // ==========================
    // Banner & Interstitial
    // ==========================
    
    // Admob
    public static readonly string AdmobIOSBannerId = "YOUR_ADMOB_IOS_BANNER_ID";
    /// <summary>
    /// OGAdAdmob.BannerId and InterstitialId return this iOS pair when UNITY_IPHONE is defined, and
    /// the Android pair below otherwise.
    /// </summary>
    public static readonly string AdmobIOSInterstitialId = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
	/// <summary>
	/// The tracking ids sit beside the Admob ids, but OGAdAdmob doesn't read them.
	/// </summary>
	public static readonly string OGGoogleAnalyticsIOSTrackingId = "YOUR_GOOGLE_ANALYTICS_IOS_TRACKING_ID";

    public static readonly string AdmobAndroidBannerId = "YOUR_ADMOB_ANDROID_BANNER_ID";
    public static readonly string AdmobAndroidInterstitialId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
	public static readonly string OGGoogleAnalyticsAndroidTrackingId = "YOUR_GOOGLE_ANALYTICS_ANDROID_TRACKING_ID";

    // Chartboost
    public static readonly string ChartboostIOSAppId = "YOUR_CHARTBOOST_IOS_APP_ID";
    public static readonly string ChartboostIOSSignature = "YOUR_CHARTBOOST_IOS_SIGNATURE";

    public static readonly string ChartboostAndroidAppId = "YOUR_CHARTBOOST_ANDROID_APP_ID";
    public static readonly string ChartboostAndroidSignature = "YOUR_CHARTBOOST_ANDROID_SIGNATURE";
    
    // ==========================
    // Videos
    // ==========================

    // Unity Ads
    public static readonly string OGAdUnityIOSVideoId = "YOUR_UNITY_ADS_IOS_GAME_ID";
    /// <summary>
    /// RemoteConfigTech's default video order lists OGAdUnity before OGAdChartboost.
    /// </summary>
    public static readonly string OGAdUnityAndroidVideoId = "YOUR_UNITY_ADS_ANDROID_GAME_ID";

    
    // ============================================
    // OG Upgrade Tech
    // ============================================
    public static readonly string OptionUpgradeTitle = "Egg Car Update Available";
    /// <summary>
    /// The optional dialog has a positive and a negative button; the compulsory one below has only
    /// a positive button.
    /// </summary>
    public static readonly string OptionUpgradeMessage = "Hooray! Get the newest Egg Car! UPDATE NOW!";
    public static readonly string OptionUpgradePositiveButton = "Go to Store";
    public static readonly string OptionUpgradeNegativeButton = "Later";

    public static readonly string CompulsoryUpgradeTitle = "Egg Car Update Available";
    public static readonly string CompulsoryUpgradeMessage = "Hooray! Get the newest Egg Car! UPDATE NOW!";
    public static readonly string CompulsoryUpgradePositiveButton = "Go to Store";
    
    // ============================================
    // MAT/LAT Tech
    // ============================================
    
    // iOS
    public static readonly string OGMatAdvertiserIdIOS = "YOUR_MAT_ADVERTISER_ID";
    /// <summary>
    /// These share their names and default strings with the obsolete fields in RemoteConfigTech.
    /// </summary>
    public static readonly string OGMatConversionKeyIOS = "YOUR_MAT_CONVERSION_KEY";
    
    // Android
    public static readonly string OGMatAdvertiserIdAndroid = "YOUR_MAT_ADVERTISER_ID";
    public static readonly string OGMatConversionKeyAndroid = "YOUR_MAT_CONVERSION_KEY";

    // ============================================
    // Xcode
    // ============================================
    
    public static readonly string OGPostprocessFrameworks = ",AdSupport.framework,AudioToolbox.framework,AVFoundation.framework,CoreLocation.framework,CoreTelephony.framework,EventKit.framework,EventKitUI.framework,MediaPlayer.framework,MessageUI.framework,Security.framework,Social.framework,StoreKit.framework,SystemConfiguration.framework,AdSupport.framework,StoreKit.framework,CoreTelephony.framework,AdSupport.framework,CoreData.framework,SystemConfiguration.framework";
    /// <summary>
    /// Like the framework list above, this is a comma-separated string that begins with a comma,
    /// holding library names instead of frameworks.
    /// </summary>
    public static readonly string OGPostprocessLibs = ",libsqlite3.0.dylib,libz.dylib,libz.dylib,libsqlite3.dylib";


}

/// <summary>
/// Each field holds what Singleton&lt;T&gt;.Instance returns when OG's static initializer runs, in
/// textual order. The fields aren't readonly, so an assignment anywhere replaces that manager for
/// every caller.
/// </summary>
public static class OG {
    public static OGDatastore Datastore = Singleton<OGDatastore>.Instance;
    public static OGRemote Remote = Singleton<OGRemote>.Instance;
    public static OGStats Stats = Singleton<OGStats>.Instance;
    public static OGNativeHelper NativeHelper = Singleton<OGNativeHelper>.Instance;
    public static OGBackdoor Backdoor = Singleton<OGBackdoor>.Instance;
	public static OGAnalytics Analytics = Singleton<OGAnalytics>.Instance;
	public static OGGoogleAnalytics GoogleAnalytics = Singleton<OGGoogleAnalytics>.Instance;
    public static OGCrossSell CrossSell = Singleton<OGCrossSell>.Instance;
    public static OGRateUs RateUs = Singleton<OGRateUs>.Instance;
    public static OGMat Mat = Singleton<OGMat>.Instance;
    public static OGIap Iap = Singleton<OGIap>.Instance;
    /// <summary>
    /// OGAdAdmob sends every banner and interstitial event through AdMgr.__AdmobAdDelegate, as a
    /// callback name plus, on load failure, the error message.
    /// </summary>
    public static OGAdMgr AdMgr = Singleton<OGAdMgr>.Instance;
    public static OGUpgrade Upgrade = Singleton<OGUpgrade>.Instance;
    public static OGFacebook Facebook = Singleton<OGFacebook>.Instance;
    public static OGGeoip Geoip = Singleton<OGGeoip>.Instance;
    public static OGDemoGame DemoGame = Singleton<OGDemoGame>.Instance;
    public static OGAppNotice AppNotice = Singleton<OGAppNotice>.Instance;
    public static OGEngine Engine = Singleton<OGEngine>.Instance;
    public static OGEngineDmz EngineDmz = Singleton<OGEngineDmz>.Instance;
}
