using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Method names to be used in Unity game. This will use MmediaAd SDK as an underlying component.
/// </summary>
public class OGMmediaAd : Singleton<OGMmediaAd>, IOGMmediaAd
{
    private const int InterstitialFailReloadTimeIntervalInSecs = 40;

    // Determines whether to enable verbose logging in console for underlying native SDK.
    private bool enableLogging;
    
    private MmediaAd.AdLayout bannerAdLayout;
    private bool loadBannerSuccessAtLeastOnce;
    private bool canShowBannerAd;
    private bool isWaiting = false;
    
    private DateTime lastRefreshBannerDT = DateTime.MinValue;
    private DateTime lastShowInterstitialDT = DateTime.MinValue;
    
    /// <summary>
    /// Initializes Mmedia SDK for banner and interstitial ad. Look in the Quick Setup Guide and the MmediaSDK API Reference docs
    /// for more instructions and examples.
    /// </summary>
    /// <param name="iOSBannerApId">Banner MediaSet ID for iOS.</param>
    /// <param name="iOSRectangleApId">Rectangle MediaSet ID for iOS.</param>
    /// <param name="iOSInterstitialApId">Ad format placement MediaSet ID for iOS.</param>
    /// <param name="androidBannerApId">Banner MediaSet ID for Android.</param>
    /// <param name="androidRectangleApId">Rectangle MediaSet ID for Android.</param>
    /// <param name="androidInterstitialApId">Ad format placement MediaSet ID for Android.</param>
    public void Init(string iOSBannerApId, string iOSRectangleApId, string iOSInterstitialApId, string androidBannerApId, string androidRectangleApId, string androidInterstitialApId, bool enableAutoRefresh = true, int autoRefreshRateInSecs = 45)
    {
    #if UNITY_EDITOR
        Debug.LogWarning("[In OGMmediaAd] It will not call for ads in UNITY_EDITOR. Ads can be only called for Android and iOS build.");    
    #endif

        // Initialize for Android. It will not do anything for iOS build.
        MmediaAdAndroid.Instance().Init(androidBannerApId, androidRectangleApId, androidInterstitialApId);

        if (enableAutoRefresh) StartCoroutine(AutoRefreshBannerAdCoroutine(autoRefreshRateInSecs));

        MmediaAdAgent.OnReceiveAd                +=  OnReceiveAd;
        MmediaAdAgent.OnPresentScreenInterstitial  += OnPresentScreenInterstitial;
        MmediaAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;

        if (enableLogging)
        {
            Debug.LogFormat("-->>>>>>>> Init() called\n\niOSBannerApId=[ {0} ]\niOSInterstitialApId=[ {1} ]\nandroidBannerApId=[ {2} ]\nandroidInterstitialApId=[ {3} ]\nenableAutoRefresh=[ {4} ]\nScreen=[ {5} x {6} ]px", iOSBannerApId, iOSInterstitialApId, androidBannerApId, androidInterstitialApId, enableAutoRefresh, Screen.width, Screen.height);   
        }
    }

    /// <summary>
    /// Enable detailed logging in output console of Unity.
    /// </summary>
    /// <param name="enableLogging">If set to <c>true</c> enables logging.</param>
    public void EnableLogging(bool enableLogging = true)
    {
        this.enableLogging = enableLogging;

        if (enableLogging)
        {
            // Turn on the Verbose mode on our native SDK.
            MmediaAd.Instance().SetSDKLogLevel(MmediaAd.SDKLogLevel.LOG_LEVEL_VERBOSE);

            // Initialize MmediaAdListener only when logging is enabled.
            Singleton<MmediaAdListener>.Instance.Enable(); // Unity-Anroid

        }
        else
        {
            MmediaAd.Instance().SetSDKLogLevel(MmediaAd.SDKLogLevel.LOG_LEVEL_NORMAL);
            Singleton<MmediaAdListener>.Instance.Disable(); // Unity-Anroid
        }
    }

    /// <summary>
    /// Loads the banner ad to cache in preparation of showing it later. We require you to call this within OnReceiveAd
    /// event to ensure that the ad response is appropriate and most effective for you.
    /// This is required before any show ad call. (i.e. - ShowBannerAd)
    /// </summary>
    public void LoadBannerAd(MmediaAd.AdLayout adLayout)
    {
        // This method will not do anything for iOS build.
        MmediaAd.Instance().LoadBannerAd(MmediaAd.BannerAdType.Universal_Banner_320x50, adLayout, true);

        bannerAdLayout = adLayout;
        
        if (enableLogging)
        {
            Debug.Log("-->>>>>>>> LoadBannerAd() called");
        }
    }

    private void OnReceiveAd()
    {
        if(!loadBannerSuccessAtLeastOnce) 
        {
            loadBannerSuccessAtLeastOnce = true;
        }

        if(canShowBannerAd)
        {
            ShowBannerAd();   
        }
    }

    /// <summary>
    /// Shows the banner ad on the top of the screen. If cached ad is available, ad will appear. Otherwise, it will request the
    /// ad for you and you will see an ad on the next refresh internval set by MmediaSet.
    /// Once ShowBannerAd() is called, there is no need to call it again for auto-refreshed ad.
    /// </summary>
    public void ShowBannerAd()
    {
        if(enableLogging)
        {
            Debug.Log("ShowBannerAd() called -->>>>>>>>");
        }

        canShowBannerAd = true;
        if(loadBannerSuccessAtLeastOnce) 
        {
            StartCoroutine(ShowBannerAdLater());
        } 
        else 
        {
            LoadBannerAd(bannerAdLayout);
        }
    }

    IEnumerator ShowBannerAdLater()
    {
        yield return new WaitForSeconds(0.5f);

        // This method will not do anything for iOS build.
        if(canShowBannerAd)
        {
            MmediaAd.Instance().ShowBannerAd();
        }
    }

    /// <summary>
    /// Refreshes the banner ad in the screen. This method will refresh the ad only if the last refreshed time interval is greater than the called intervalInSeconds.
    /// If the time is not greater than the called interval then it will not refresh the banner ad.
    /// </summary>
    /// <param name="intervalInSeconds">Interval in seconds.</param>
    public void RefreshBannerAdIfLongerThan (int intervalInSeconds = 0)
    {
    #if UNITY_ANDROID || UNITY_IOS
        if (DateTime.Now < lastRefreshBannerDT.AddSeconds(intervalInSeconds))
        {
            int elapsedTimeInSeconds = Convert.ToInt32( ( DateTime.Now.Subtract(lastRefreshBannerDT).TotalSeconds ));
            if(enableLogging)
            {
                Debug.LogFormat("In OGMmediaAd.RefreshBannerAdIfLongerThan() :: You will have to wait for {0} seconds before you can call for next ad refresh.", intervalInSeconds - elapsedTimeInSeconds);
            }
        }
        else
        {
            lastRefreshBannerDT = DateTime.Now;
            RefreshBannerAd();
        }
    #endif
    }

    private IEnumerator AutoRefreshBannerAdCoroutine (int intervalInSeconds)
    {
        // Forever iteration until application is closed. Coroutine will stop when GameObject is destroyed.
        while (true)
        {
            // The first refresh happens only after the interval, so the banner is not shown right at initialization.
            yield return new WaitForSeconds (intervalInSeconds);
            RefreshBannerAd();
        }
    }

    private void RefreshBannerAd()
    {
    #if UNITY_ANDROID || UNITY_IOS
        LoadBannerAd(bannerAdLayout);
        if (enableLogging)
        {
            Debug.Log("RefreshBannerAd() called -->>>>>>>> ");
        }
    #endif
    }

    /// <summary>
    /// Hides the banner ad.
    /// </summary>
    public void HideBannerAd()
    {
        // This method will not do anything for iOS build.
        MmediaAd.Instance().HideBannerAd();

       canShowBannerAd = false;
        if (enableLogging)
        {
            Debug.Log("HideBannerAd() called -->>>>>>>> ");
        }
    }

    /// <summary>
    /// Loads the interstitial ad to cache in preparation of showing it later.
    /// </summary>
    public void LoadInterstitialAd()
    {
        // This method will not do anything for iOS build.
        MmediaAd.Instance().LoadInterstitialAd(true);
        if (enableLogging)
        {
            Debug.Log("LoadInterstitialAd() called -->>>>>>>> ");
        }
    }

    /// <summary>
    /// Shows the interstitial if specified time has elapsed.
    /// </summary>
    /// <param name="intervalInSeconds">Interval in seconds.</param>
    /// <returns><c>true</c>, if it is ok to show interstitial ad, <c>false</c> otherwise.</returns>
    public bool ShowInterstitialAdIfLongerThan(int intervalInSeconds = 0)
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            if(enableLogging)
            {
                Debug.Log("OGMmediaAd.ShowInterstitialAdIfLongerThan() :: No internet connection available.");
            }
            return false;
        }

        if (DateTime.Now < lastShowInterstitialDT.AddSeconds(intervalInSeconds))
        {
            int elapsedTimeInSeconds = Convert.ToInt32( ( DateTime.Now.Subtract(lastShowInterstitialDT).TotalSeconds ));
            
            if(enableLogging)
            {
                Debug.LogFormat("In OGMmediaAd.ShowInterstitialAdIfLongerThan() :: You will have to wait for {0} seconds before you can call for next ShowInterstitialAd.", intervalInSeconds - elapsedTimeInSeconds);
            }

            return false;
        }
        
        lastShowInterstitialDT = DateTime.Now;

        ShowInterstitialAd();
        
        return true;
    }

    private void ShowInterstitialAd()
    {
        if (enableLogging)
        {
            Debug.LogFormat("ShowInterstitialAd() called -->>>>>>>>");
        }       

        // This method will not do anything for iOS build.
        MmediaAd.Instance().ShowInterstitialAd();
        
        LoadInterstitialAd();
    }

    private void OnFailedToReceiveAdInterstitial(string err)
    {
        // Android has some problems on calling ShowInterstitialAd and fetching of ad be done at the same time.
        // Once current ad was shown, it gets a callback for presenting current state fail because it is still fetching ad.
        // Added check for ignoring this specific error.

        
         if (!err.Contains("Interstitial ad already cached")
        && !err.Contains("Currently fetching an ad")
        && !err.Contains("Previously fetched ad exists in the playback queue")) {
            StartCoroutine( LoadInterstitialAdAfter(InterstitialFailReloadTimeIntervalInSecs) );
        }
        
    }

    private IEnumerator LoadInterstitialAdAfter(int waitTimeInSeconds)
    {
        if (isWaiting) yield break;

        isWaiting = true;

        yield return new WaitForSeconds(waitTimeInSeconds);

        LoadInterstitialAd();

        isWaiting = false;
    }

    private void OnPresentScreenInterstitial()
    {
        LoadInterstitialAd();
    }

    /// <summary>
    /// Gets the device's ID.
    /// </summary>
    /// <returns>The device ID.</returns>
    public string GetDeviceId()
    {
        // This method will not do anything for iOS build.
        return MmediaAd.Instance().GetDeviceId();
    }
}
