// Stand-in for the OG ad manager (banner, interstitial and video ads over several ad networks):
// there is no ad network. The banner is only a shown/hidden state, an interstitial "shows" when
// the timing allows it (raising OnInterstitialShow, then OnInterstitialHide), and the backdoor
// can complete a video ad. DisableBannerAndInterstitial (the remove-ads purchase) is kept in
// PlayerPrefs for good.
using UnityEngine;
using System;
using System.Collections.Generic;

public class OGAdMgr : Singleton<OGAdMgr> {

    private const string DisabledPrefKey = "OGAdMgr_BannerAndInterstitialDisabled";

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    public event Action OnBannerClick;
    public event Action OnVideoComplete;
    public event Action OnInterstitialShow;
    public event Action OnInterstitialHide;

    private bool m_bannerShown;
    private float m_lastBannerRefreshTime;
    private float m_lastInterstitialTime;
    private int m_numOfInterstitials;

    private bool IsDisabled { get { return PlayerPrefs.GetInt(DisabledPrefKey, 0) == 1; } }

    public void Init(OGAdPosition bannerPosition) {
        Debug.Log("OGAdMgr: Init (banner " + bannerPosition + (IsDisabled ? ", ads disabled" : "") + ")");
        m_lastInterstitialTime = Time.realtimeSinceStartup;
    }

    public bool ShowBannerIfConditionsAndTimingOk() {
        if (IsDisabled)
            return false;
        if (!m_bannerShown) {
            m_bannerShown = true;
            m_lastBannerRefreshTime = Time.realtimeSinceStartup;
            Debug.Log("OGAdMgr: banner shown");
        }
        return true;
    }

    public void HideBanner() {
        if (m_bannerShown) {
            m_bannerShown = false;
            Debug.Log("OGAdMgr: banner hidden");
        }
    }

    public void RefreshBannerIfNeeded() {
        if (!m_bannerShown)
            return;
        if (Time.realtimeSinceStartup - m_lastBannerRefreshTime >= OG.Remote.Config.OGAdMgrBannerAutoRefreshIntervalInSeconds) {
            m_lastBannerRefreshTime = Time.realtimeSinceStartup;
            Debug.Log("OGAdMgr: banner refreshed");
        }
    }

    /// <summary>
    /// The gaps come from OGAdMgrInterstitialShowTimingString, e.g. "{180,90,-1}": the first
    /// interstitial after 180 s of this session, then one at most every 90 s (the last gap repeats).
    /// </summary>
    public bool ShowInterstitialIfConditionsAndTimingOk() {
        if (IsDisabled)
            return false;
        List<int> gaps = ParseGaps(OG.Remote.Config.OGAdMgrInterstitialShowTimingString);
        if (gaps.Count == 0)
            return false;
        int gap = gaps[Math.Min(m_numOfInterstitials, gaps.Count - 1)];
        if (Time.realtimeSinceStartup - m_lastInterstitialTime < gap) {
            if (m_logEnabled)
                Debug.Log("OGAdMgr: interstitial not due yet");
            return false;
        }
        m_numOfInterstitials++;
        m_lastInterstitialTime = Time.realtimeSinceStartup;
        Debug.Log("OGAdMgr: interstitial shown");
        if (OnInterstitialShow != null)
            OnInterstitialShow();
        Debug.Log("OGAdMgr: interstitial closed");
        if (OnInterstitialHide != null)
            OnInterstitialHide();
        return true;
    }

    public void DisableBannerAndInterstitial() {
        HideBanner();
        PlayerPrefs.SetInt(DisabledPrefKey, 1);
        PlayerPrefs.Save();
        Debug.Log("OGAdMgr: banner and interstitial disabled");
    }

    private static List<int> ParseGaps(string timing) {
        List<int> gaps = new List<int>();
        foreach (string part in (timing ?? string.Empty).Trim('{', '}', ' ').Split(',')) {
            int seconds;
            if (int.TryParse(part.Trim(), out seconds) && seconds >= 0)
                gaps.Add(seconds);
        }
        return gaps;
    }

    public void _OnApplicationPause(bool pauseStatus) {
        if (m_logEnabled)
            Debug.Log("OGAdMgr: pause " + pauseStatus);
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGAdMgr ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            LogEnabled = !LogEnabled;
            OGUtil.SendStatusToBackdoor("OGAdMgr Log Enabled = " + LogEnabled);
        });
        OG.Backdoor.AddButton("Complete Video Ad", delegate {
            Debug.Log("OGAdMgr: video ad completed");
            if (OnVideoComplete != null)
                OnVideoComplete();
            OGUtil.SendStatusToBackdoor("Video Ad Completed");
        });
    }
}
