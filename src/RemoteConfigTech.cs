using UnityEngine;

/// <summary>
/// Each field initializer is the local default. ConfigSource reads "local" until it is set
/// otherwise.
/// </summary>
public class RemoteConfigTech {
    public int ConfigVersion = 0;
    public string Sku = OGKey.Sku;
    public string ConfigSource = "local";
    public string CurrentInReviewIOSAppVersion = OGKeyTech.IOSAppVersion;

    public bool IOSInReview = false;
    public bool AndroidInReview = false;
    public bool InReview {
        get {
#if UNITY_IOS
            return IOSInReview;
#else
            return AndroidInReview;
#endif
        }
    }

    /// <summary>
    /// Every 4 hours by default.
    /// </summary>
    public int OGRemoteConfigRefreshRateInHours = 4;
    
    public string OGAnalyticsABTestVersion = "v01";
    public string OGCrossSellShowTimingString = "{120,120,-1}";
    public int OGCrossSellDownloadConfigOnlyAfterXHours = 4;

    // --------------------
    // OGRateUs
    // --------------------
    [System.ObsoleteAttribute("Deprecated Field in app version 4.0")]
    public string OGRateUsShowTimingString = "{300,900,-1}";

    /// <summary>
    /// The obsolete field above still compiles for readers, with a warning only.
    /// </summary>
    public string OGRateUsShowTimingStringForV4 = "{0,0,0,0,0,0,3600,-1}";
    public string OGRateUsInReviewShowTimingString = "{3600,-1}";
    public int OGRateUsMaxNumOfFeedbackPrompt = 2;
    
    public int OGRateUsIncentPromptMinimumHighscore = 25;
    public float OGRateUsIncentPromptMinimumHighScorePercent = 0.5f;
    public int OGRateUsIncentCoins = 250;
    
    // --------------------
    // OGMat
    // --------------------
    [System.ObsoleteAttribute("Deprecated Field in app version 4.0")]
    public string OGMatAdvertiserIdIOS = "YOUR_MAT_ADVERTISER_ID";
    [System.ObsoleteAttribute("Deprecated Field in app version 4.0")]
    public string OGMatConversionKeyIOS = "YOUR_MAT_CONVERSION_KEY";
    [System.ObsoleteAttribute("Deprecated Field in app version 4.0")]
    public string OGMatAdvertiserIdAndroid = "YOUR_MAT_ADVERTISER_ID";
    [System.ObsoleteAttribute("Deprecated Field in app version 4.0")]
    public string OGMatConversionKeyAndroid = "YOUR_MAT_CONVERSION_KEY";
    
    /// <summary>
    /// Entries use ad class names, for example OGAdAdmob.
    /// </summary>
    public string OGAdMgrIOSAdEnableString = "{OGAdAdmob,OGAdChartboost}";
    public string OGAdMgrAndroidAdEnableString = "{OGAdAdmob,OGAdChartboost}";
    [System.ObsoleteAttribute("Deprecated Field in app version 4.0")]
    public string OGAdMgrAdEnableString = "{OGAdAdmob,OGAdChartboost}";
    
    public string OGAdMgrBannerShowTimingString = "{60,0,-1}";
    public string OGAdMgrBannerOrderString = "{OGAdAdmob}";
    /// <summary>
    /// The banner refreshes every 45 seconds by default.
    /// </summary>
    public int OGAdMgrBannerAutoRefreshIntervalInSeconds = 45;
    public string OGAdMgrInterstitialShowTimingString = "{180,90,-1}";
    public string OGAdMgrInterstitialOrderString = "{OGAdAdmob,OGAdChartboost}";
    public string OGAdMgrVideoOrderString = "{OGAdUnity,OGAdChartboost}";
    /// <summary>
    /// Reward for one video, compared with 250 coins for an incentivized rating.
    /// </summary>
    public int OGAdMgrVideoAdIncentCoins = 25;
    
    public int OGFacebookRequestMeGapInHours = 4;
    public int OGFacebookNumOfFriendsRequest = 2000;
    public int OGFacebookNumOfAppRequest = 100;

    public string OGUpgradeIOSLatestAppVersion = "3.0";
    public string OGUpgradeAndroidLatestAppVersion = "3.0";
    /// <summary>
    /// The empty list "{}" names no versions.
    /// </summary>
    public string OGUpgradeIOSCompulsoryUpgradeAppVersion = "{}";
    public string OGUpgradeAndroidCompulsoryUpgradeAppVersion = "{}";

    /// <summary>
    /// Both are empty by default.
    /// </summary>
    public string OGGeoipUserId = string.Empty;
    public string OGGeoipLicenseKey = string.Empty;

    public string OGDemoGameExcludeCountry = "{}";
    public bool OGDemoGameEnable = false;
    /// <summary>
    /// Zero, with OGDemoGameEnable false by default.
    /// </summary>
    public int OGDemoGameProbalility = 0;

    public string OGAppNoticeRemoteConfig = string.Empty;
}
