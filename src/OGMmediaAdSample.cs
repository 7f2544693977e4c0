/*
 * Sets up OGMmediaAd with iOS and Android ids, auto refresh on and a 45-second interval. It hooks
 * four MmediaAdAgent callbacks that flip isPaused, then loads a bottom banner and an interstitial
 * and shows the banner. Screen hooks and button methods forward to OGMmediaAd, throttling
 * refreshes and interstitials by the seconds limits below. Update writes a frame counter into the
 * title text and freezes it while isPaused is set.
 */
using UnityEngine;

public class OGMmediaAdSample : MonoBehaviour {
  
  public GameObject title;

  protected static class OGConstant {

    public const string MMediaAdIOSBannerApId = "YOUR_IOS_BANNER_APID";
    public const string MMediaAdIOSRectangleApId = "YOUR_IOS_RECTANGLE_APID";
    public const string MMediaAdIOSInterstitialApId = "YOUR_IOS_INTERSTITIAL_APID";

    public const string MMediaAdAndroidBannerApId = "YOUR_ANDROID_BANNER_APID";
    public const string MMediaAdAndroidRectangleApId = "YOUR_ANDROID_RECTANGLE_APID";
    public const string MMediaAdAndroidInterstitialApId = "YOUR_ANDROID_INTERSTITIAL_APID";

    /// <summary>
    /// Read once when the class initializes: a debug build waits 5 seconds for both limits,
    /// otherwise 60 for interstitials and 45 for banner refreshes.
    /// </summary>
    public static readonly int MMediaSecondsBeforeNextInterstitial = Debug.isDebugBuild ? 5 : 60;
    public static readonly int MMediaSecondsBeforeNextBannerRefresh = Debug.isDebugBuild ? 5 : 45;

    public static readonly int MMediaBannerAutoRefreshIntervalInSeconds = 45;
    
  }


  private long frameCount = 0;
  private bool isPaused = false;
  

  // Use this for initialization
  public void OGRoot_Awake () {
    Singleton<OGMmediaAd>.Instance.EnableLogging(true);
    Singleton<OGMmediaAd>.Instance.Init(OGConstant.MMediaAdIOSBannerApId,
      OGConstant.MMediaAdIOSRectangleApId,
      OGConstant.MMediaAdIOSInterstitialApId,
      OGConstant.MMediaAdAndroidBannerApId,
      OGConstant.MMediaAdAndroidRectangleApId,
      OGConstant.MMediaAdAndroidInterstitialApId,
      true,
      OGConstant.MMediaBannerAutoRefreshIntervalInSeconds
      );

    // The handlers are only ever added here. Each call of OGRoot_Awake, including through Init,
    // adds another copy, so each callback then runs once per call.
    MmediaAdAgent.OnLeaveApplication += new MmediaAdAgent.OnLeaveApplication_Delegate(OnBannerClickedLeavingApp);
    MmediaAdAgent.OnDismissScreen += new MmediaAdAgent.OnDismissScreen_Delegate(OnBannerClickedReturningToApp);
    MmediaAdAgent.OnPresentScreenInterstitial += new MmediaAdAgent.OnPresentScreenInterstitial_Delegate(OnInterstitialShowFullPageAd);
    MmediaAdAgent.OnDismissScreenInterstitial += new MmediaAdAgent.OnDismissScreenInterstitial_Delegate(OnInterstitialCloseFullPageAd);

    Singleton<OGMmediaAd>.Instance.LoadBannerAd(MmediaAd.AdLayout.Bottom_Centered);
    Singleton<OGMmediaAd>.Instance.LoadInterstitialAd();
    Singleton<OGMmediaAd>.Instance.ShowBannerAd();
  }

  public void HomeScreen_OnEnter() {
    Singleton<OGMmediaAd>.Instance.HideBannerAd();
    Singleton<OGMmediaAd>.Instance.ShowBannerAd();
  }

  public void ResultScreen_OnEnter() {
    // With a debug build both calls pass 5, so revisiting the result screen within 5 seconds is
    // left to OGMmediaAd's own timing check.
    Singleton<OGMmediaAd>.Instance.RefreshBannerAdIfLongerThan(OGConstant.MMediaSecondsBeforeNextBannerRefresh);
    Singleton<OGMmediaAd>.Instance.ShowInterstitialAdIfLongerThan(OGConstant.MMediaSecondsBeforeNextInterstitial);
  }

  private void OnBannerClickedLeavingApp()
  {
    Debug.Log("OGMmediaAdSample. <<<<<<<<-- OnBannerClickedLeavingApp()");
    // isPaused is read only by Update, so it stops the title counter and nothing else.
    isPaused = true;
  }
  
  private void OnBannerClickedReturningToApp()
  {
    Debug.Log("OGMmediaAdSample. <<<<<<<<-- OnBannerClickedReturningToApp()");
    isPaused = false;

  }
  
  private void OnInterstitialShowFullPageAd()
  {
    Debug.Log("OGMmediaAdSample. <<<<<<<<-- OnInterstitialShowFullPageAd()");
    isPaused = true;
  }

  private void OnInterstitialCloseFullPageAd()
  {
    Debug.Log("OGMmediaAdSample. <<<<<<<<-- OnInterstitialCloseFullPageAd()");
    isPaused = false;
  }

  public void Init() {
    OGRoot_Awake ();
    // Init has already run by this check, so a missing title only logs an error and Update then
    // skips the text.
    if (title == null) {
      Debug.LogError("Game Object (title) is not linked in Unity Editor. Please check sample scene.");
    }
  }

  public void LoadBannerTopAd() {
    Singleton<OGMmediaAd>.Instance.LoadBannerAd(MmediaAd.AdLayout.Top_Centered);
  }

  public void LoadBannerBottomAd() {
    Singleton<OGMmediaAd>.Instance.LoadBannerAd(MmediaAd.AdLayout.Bottom_Centered);
  }

  public void ShowBannerAd() {
    Singleton<OGMmediaAd>.Instance.ShowBannerAd();
  }

  public void HideBannerAd() {
    Singleton<OGMmediaAd>.Instance.HideBannerAd();
  }

  public void RefreshBannerAd() {
    Singleton<OGMmediaAd>.Instance.RefreshBannerAdIfLongerThan(OGConstant.MMediaSecondsBeforeNextBannerRefresh);
  }

  public void LoadInterstitialAd() {
    Singleton<OGMmediaAd>.Instance.LoadInterstitialAd();
  }

  public void ShowInterstitialAd() {
    Singleton<OGMmediaAd>.Instance.ShowInterstitialAdIfLongerThan(OGConstant.MMediaSecondsBeforeNextInterstitial);
  }

  void Update () {
    if (title != null)
    {
      if (!isPaused) {
        // Post-increment shows the current value, then advances it. After frames showing 0, 1 and
        // 2, a pause displays "3 - PAUSED" until a dismiss callback clears isPaused.
        title.GetComponent<UnityEngine.UI.Text> ().text = "[ OGMmediaAd " + frameCount++ + " ]";
      } else {
        title.GetComponent<UnityEngine.UI.Text> ().text = "[ OGMmediaAd " + frameCount + " - PAUSED ]";
      }
    }
  }
}
