using UnityEngine;

//This interface describes all the methods we need to use for MmediaAd API plus additional custom methods that OurGame game requires.
public interface IOGMmediaAd
{
    /// <summary>
    /// Sets up the ad SDK and, by default, auto-refreshes the banner every 45 seconds.
    /// </summary>
    void Init(string iOSBannerApId, string iOSRectangleApId, string iOSInterstitialApId, string androidBannerApId, string androidRectangleApId, string androidInterstitialApId, bool enableAutoRefresh = true, int autoRefreshRateInSecs = 45);
    // All methods that are within native SDK for MmediaAds.
    void LoadBannerAd(MmediaAd.AdLayout adLayout);
    void ShowBannerAd();
    void HideBannerAd();

    // Custom additional methods for OurGame.
    void RefreshBannerAdIfLongerThan (int intervalInSeconds = 0);

    // All methods that are within native SDK for MmediaAds.
    void LoadInterstitialAd();

    // Custom additional methods for OurGame.
    bool ShowInterstitialAdIfLongerThan(int intervalInSeconds = 0);

    // Custom additional methods for OurGame.
    void EnableLogging(bool enableLogging = true);
}
