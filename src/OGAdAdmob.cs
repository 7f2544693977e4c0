using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class OGAdAdmob : OGAdBase {
    
    private BannerView m_bannerView = null;
    private InterstitialAd m_interstitial = null;

    private event EventHandler<EventArgs> interstitialAdLoaded = delegate {};
    private event EventHandler<AdFailedToLoadEventArgs> interstitialAdFailedToLoad = delegate {};
    private event EventHandler<EventArgs> interstitialAdOpened = delegate {};
    private event EventHandler<EventArgs> interstitialAdClosed = delegate {};
    private event EventHandler<EventArgs> interstitialAdLeftApplication = delegate {};

    private void AdmobAdDelegate() {}

    private AdPosition GetAdmobAdPosition(OGAdPosition ogAdPosition) {
        AdPosition admobAdPosition = AdPosition.Bottom;

        if (ogAdPosition == OGAdPosition.BottomLeft) {
            admobAdPosition = AdPosition.BottomLeft;
        } else if (ogAdPosition == OGAdPosition.BottomRight) {
            admobAdPosition = AdPosition.BottomRight;
        } else if (ogAdPosition == OGAdPosition.Top) {
            admobAdPosition = AdPosition.Top;
        } else if (ogAdPosition == OGAdPosition.TopLeft) {
            admobAdPosition = AdPosition.TopLeft;
        } else if (ogAdPosition == OGAdPosition.TopRight) {
            admobAdPosition = AdPosition.TopRight;
        } else {
            admobAdPosition = AdPosition.Bottom;
        }

        return admobAdPosition;
    }
    
    AdSize AdmobAdSize {
        get {
            AdSize adSize = AdSize.Banner;
            if (OGAdBase.IsTablet) {
                adSize = AdSize.Leaderboard;
            }
            return adSize;
        }
    }
    
    public override void Init() {
        if (m_isInit == true) return;
        m_isInit = true;

        m_bannerView = new BannerView(BannerId, AdmobAdSize, GetAdmobAdPosition(OGAdPosition));
        m_bannerView.Hide();
        m_bannerView.AdLoaded += (object sender, EventArgs e) => OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnBannerAdLoaded.ToString());
        m_bannerView.AdFailedToLoad += (object sender, AdFailedToLoadEventArgs e) => OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnBannerAdFailedToLoad.ToString(), e.Message);
        m_bannerView.AdOpened += (object sender, EventArgs e) => OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnBannerAdOpened.ToString());
        m_bannerView.AdClosed += (object sender, EventArgs e) => OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnBannerAdClosed.ToString());
        m_bannerView.AdLeftApplication += (object sender, EventArgs e) => OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnBannerAdLeftApplication.ToString());

        interstitialAdLoaded += (object sender, EventArgs e) => OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnInterstitialAdLoaded.ToString());
        interstitialAdFailedToLoad += (object sender, AdFailedToLoadEventArgs e) => OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnInterstitialAdFailedToLoad.ToString(), e.Message);
        interstitialAdOpened += (object sender, EventArgs e) => OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnInterstitialAdOpened.ToString());
        interstitialAdClosed += (object sender, EventArgs e) => OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnInterstitialAdClosed.ToString());
        interstitialAdLeftApplication += (object sender, EventArgs e) => OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnInterstitialAdLeftApplication.ToString());

        LoadBanner();
        LoadInterstitial();
    }

    public string BannerId {
        get {
            #if UNITY_IPHONE
            return OGKeyTech.AdmobIOSBannerId;
            #else
            return OGKeyTech.AdmobAndroidBannerId;
            #endif
        }
    }
    
    public string InterstitialId {
        get {
            #if UNITY_IPHONE
            return OGKeyTech.AdmobIOSInterstitialId;
            #else
            return OGKeyTech.AdmobAndroidInterstitialId;
            #endif
        }
    }
    
    public override void LoadBanner() {
        if (m_isInit == false) return;
        m_bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public override void ShowBanner() {
        if (m_isInit == false) return;
        m_bannerView.Show();
    }
    
    public override void HideBanner() {
        if (m_isInit == false) return;
        if (m_bannerView == null) return;
        m_bannerView.Hide();
    }
    
    public override bool HasInterstitial {
        get {
            if (m_isInit == false) return false;
            if (m_interstitial == null) return false;
            return m_interstitial.IsLoaded();
        }
    }
    
    public override void LoadInterstitial() {
        if (m_isInit == false) return;
        if (m_interstitial != null && m_interstitial.IsLoaded()) {
            interstitialAdLoaded(this, EventArgs.Empty);
        } else {
            if (m_interstitial != null) {
                m_interstitial.Destroy();
                m_interstitial = null;
            }
            
            m_interstitial = new InterstitialAd(InterstitialId);
            m_interstitial.LoadAd(new AdRequest.Builder().Build());
            
            m_interstitial.AdLoaded += HandleAdLoaded;
            m_interstitial.AdFailedToLoad += HandleAdFailedToLoad;
            m_interstitial.AdOpened += HandleAdOpened;
            m_interstitial.AdClosed += HandleAdClosed;
            m_interstitial.AdLeftApplication += HandleAdLeftApplication;
        }
    }
    
    public override void ShowInterstitial() {
        if (m_isInit == false) return;
        m_interstitial.Show();
    }

    void HandleAdLoaded(object sender, EventArgs e) {
        interstitialAdLoaded(this, EventArgs.Empty);
    }
    
    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs e) {
        interstitialAdFailedToLoad(this, e);
    }
    
    void HandleAdOpened(object sender, EventArgs e) {
        interstitialAdOpened(this, EventArgs.Empty);
    }
    
    void HandleAdClosed(object sender, EventArgs e) {
        interstitialAdClosed(this, EventArgs.Empty);
    }
    
    void HandleAdLeftApplication(object sender, EventArgs e) {
        interstitialAdLeftApplication(this, EventArgs.Empty);
    }
}
