using UnityEngine;

public class MmediaAd
{
  public enum AdLayout
  {
    Top_Centered = 0,
    Top_Left = 1,
    Top_Right = 2,
    Bottom_Centered = 3,
    Bottom_Left = 4,
    Bottom_Right = 5,
    Middle_Centered = 6,
    Middle_Left = 7,
    Middle_Right = 8,
  };

  // For now, only supports Android
  public enum BannerAdType {
    Universal_SmartBanner    = 0,
    Universal_Banner_320x50   = 1,
    Tablets_IAB_MRect_300x250 = 2,
    Tablets_IAB_Banner_468x60 = 3,
    Tablets_IAB_LeaderBoard_728x90 = 4,
    Tablets_IAB_SkyScraper_120x600 = 5,
  };

  public enum SDKLogLevel {
    LOG_LEVEL_NORMAL                      = 0,
    LOG_LEVEL_DEBUG                       = 1,
    LOG_LEVEL_VERBOSE                     = 2,
  };

  private class MmediaAdNativeHelper : IMmediaAdNativeHelper
  {
    // Store the AndroidJavaObject that offers access to the Java plugin. Saves having to call the jnienv multiple times.
    #if UNITY_ANDROID
    private AndroidJavaObject _plugin;
    #endif
    
    // Attempts to create an instance of the Java plugin.
    public void CreateInstance(string className, string instanceMethod)
    {
      #if UNITY_ANDROID
      var pluginClass = new AndroidJavaClass(className);
      _plugin = pluginClass.CallStatic<AndroidJavaObject>(instanceMethod);
      #endif
    }

    public void Call(string methodName, params object[] args)
    {
      #if UNITY_ANDROID
        _plugin.Call(methodName, args);
      #endif
    }

    public void Call(string methodName, string signature, object arg)
    {
      #if UNITY_ANDROID
      System.IntPtr methodId = AndroidJNI.GetMethodID(_plugin.GetRawClass(), methodName, signature);
      object[] args = new object[] { arg };
      jvalue[] jniArgs = AndroidJNIHelper.CreateJNIArgArray(args);
      AndroidJNI.DeleteLocalRef(AndroidJNI.CallObjectMethod(_plugin.GetRawObject(), methodId, jniArgs));
      AndroidJNIHelper.DeleteJNIArgArray(args, jniArgs);
      #endif
    }
    
    public ReturnType Call<ReturnType>(string methodName, params object[] args)
    {
      #if UNITY_ANDROID
        return _plugin.Call<ReturnType>(methodName, args);
      #endif
      return default(ReturnType);
    }
  }

  private MmediaAd()
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().SetNativeHelper(new MmediaAdNativeHelper());
    #endif
  }

  private static MmediaAd _instance = null;

  public static MmediaAd Instance()
  {
    if (_instance == null)
      _instance = new MmediaAd();

    return _instance;
  }


  /// <summary>
  /// Inits the mmedia SDK.
  /// </summary>
  /// <param name="bannerApId">Android only. App Id for banner ad.</param>
  /// <param name="rectangleApId">Android only. App Id for rectangle ad.</param>
  /// <param name="interstitialApId">Android only. App Id for interstitial ad.</param>
  public void Init(string bannerApId, string rectangleApId, string interstitialApId)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().Init(bannerApId, rectangleApId, interstitialApId);
    #endif
  }

  /// <summary>
  /// Sets the banner ad ap id.
  /// </summary>
  /// <param name="apId">Ap identifier.</param>
  public void SetBannerApId(string apId)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().SetBannerApId(apId);
    #endif
  }

  /// <summary>
  /// Sets the rectangle ad ap id.
  /// </summary>
  /// <param name="apId">Ap identifier.</param>
  public void SetRectangleApId(string apId)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().SetRectangleApId(apId);
    #endif
  }

  /// <summary>
  /// Sets the interstitial ad ap id.
  /// </summary>
  /// <param name="apId">Ap identifier.</param>
  public void SetInterstitialApId(string apId)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().SetInterstitialApId(apId);
    #endif
  }


  /// <summary>
  /// Load a banner ad and display it on the screen.
  /// </summary>
  /// <param name="adType">Banner ad type(size).</param>
  /// <param name="layout">Position of banner ad on the screen.</param>
  public void LoadBannerAd(BannerAdType adType, AdLayout layout)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().LoadBannerAd((int)adType, (int) layout, 0, 0, false);
    #endif
  }

  /// <summary>
  /// Load a banner ad and display it on the screen.
  /// </summary>
  /// <param name="adType">Banner ad type(size).</param>
  /// <param name="layout">Position of banner ad on the screen.</param>
  /// <param name="hide">Don't show the banner ad when comes back from toggle back.</param>
  public void LoadBannerAd(BannerAdType adType, AdLayout layout, bool hide)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().LoadBannerAd((int)adType, (int) layout, 0, 0, hide);
    #endif
  }

  /// <summary>
  /// Load a banner ad and display it on the screen.
  /// </summary>
  /// <param name="adType">Banner ad type(size).</param>
  /// <param name="layout">Position of banner ad on the screen.</param>
  /// <param name="offsetX">X position offset for AdLayout.</param>
  /// <param name="offsetY">Y position offset for AdLayout.</param>
  /// <param name="hide">Don't show the banner ad when comes back from toggle back.</param>
  public void LoadBannerAd(BannerAdType adType, AdLayout layout, int offsetX, int offsetY, bool hide)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().LoadBannerAd((int)adType, (int) layout, offsetX, offsetY, hide);
    #endif
  }

  /// <summary>
  /// Load a banner ad and display it on the screen
  /// </summary>
  /// <param name="adType">Banner ad type(size).</param>
  /// <param name="top">Position of banner ad on the screen.</param>
  /// <param name="left">Position of banner ad on the screen.</param>
  public void LoadBannerAd(BannerAdType adType, int top, int left)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().LoadBannerAd((int)adType, top, left, false);
    #endif
  }

  /// <summary>
  /// Load a banner ad and display it on the screen.
  /// </summary>
  /// <param name="adType">Banner ad type(size).</param>
  /// <param name="top">Position of banner ad on the screen.</param>
  /// <param name="left">Position of banner ad on the screen.</param>
  /// <param name="hide">Don't show the banner ad when comes back from toggle back.</param>
  public void LoadBannerAd(BannerAdType adType, int top, int left, bool hide)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().LoadBannerAd((int)adType, top, left, hide);
    #endif
  }

  /// <summary>
  /// Refresh the banner ad.
  /// </summary>
  public void RefreshBannerAd()
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().RefreshBannerAd();
    #endif
  }

  /// <summary>
  /// Show the banner ad.
  /// </summary>
  public void ShowBannerAd()
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().ShowBannerAd();
    #endif
  }

  /// <summary>
  /// Hide the banner ad.
  /// </summary>
  public void HideBannerAd()
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().HideBannerAd();
    #endif
  }

  /// <summary>
  /// Reposition banner ad after screen flip or switch to landscape.
  /// </summary>
  /// <param name="layout">Position of banner ad on the screen.</param>
  public void RepositionBannerAd(AdLayout layout)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().RepositionBannerAd((int) layout, 0, 0);
    #endif
  }

  /// <summary>
  /// Reposition banner ad after screen flip or switch to landscape.
  /// </summary>
  /// <param name="layout">Position of banner ad on the screen.</param>
  /// <param name="offsetX">X position offset for AdLayout.</param>
  /// <param name="offsetY">Y position offset for AdLayout.</param>
  public void RepositionBannerAd(AdLayout layout, int offsetX, int offsetY)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().RepositionBannerAd((int) layout, offsetX, offsetY);
    #endif
  }

  /// <summary>
  /// Destroy the banner ad.
  /// </summary>
  public void DestroyBannerAd()
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().DestroyBannerAd();
    #endif
  }


  /// <summary>
  /// Load an interstitial ad and display it on the window context.
  /// </summary>
  public void LoadInterstitialAd()
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().LoadInterstitialAd(false);
    #endif
  }

  /// <summary>
  /// Load an interstitial ad and display it on the window context.
  /// </summary>
  /// <param name="hide">Don't show the interstitial ad when comes back from toggle back.</param>
  public void LoadInterstitialAd(bool hide)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().LoadInterstitialAd(hide);
    #endif
  }

  /// <summary>
  /// Show the interstitial ad on the window context.
  /// </summary>
  public void ShowInterstitialAd()
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().ShowInterstitialAd();
    #endif
  }


  /// <summary>
  /// Get device id from OpenUDID or UDID. If the OpenUDID is compromised or not save, then will return UDID as fallback. Both can easily faked upon device jailbreak.
  /// </summary>
  /// <returns>The device id.</returns>
  public string GetDeviceId() 
  {

    string deviceIdString = string.Empty;
    #if UNITY_ANDROID
    deviceIdString = MmediaAdAndroid.Instance().GetDeviceId();
    #endif
    
    return deviceIdString;
  }
  
  /// <summary>
  /// Set mmedia SDK log level. This SDK_LOG_LEVEL_NORMAL should included all the Ad returns logs.
  /// </summary>
  /// <param name="logLevel">Log level.</param>
  public void SetSDKLogLevel(SDKLogLevel logLevel)
  {
    #if UNITY_ANDROID
    MmediaAdAndroid.Instance().SetSDKLogLevel((int) logLevel);
    #endif
  }

}
