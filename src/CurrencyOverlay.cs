/*
 * Overlay for the currency view that, while the double-coins powerup runs, can also show a
 * countdown banner and an icon. It registers with DoubleCoinsMgr on Start, and every powerup event
 * handler returns at once while this overlay's own view is hidden. Show and ShowWithTransition
 * activate the view and turn banner and icon on only when the manager reports the powerup enabled.
 * When the banner is already visible and should go, ShowWithTransition plays a "hide" animation on
 * it instead of switching it off.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyOverlay : OverlayScene, IDoubleCoinsEventListener
{
    public GameObject m_doubleCoinsBanner;
    public GameObject m_doubleCoinsIcon;
    public Text m_doubleCoinsBannerText;

    private void Start()
    {
        Singleton<DoubleCoinsMgr>.Instance.AddDoubleCoinsEventListener(this);
    }

    protected override void OnViewDisable()
    {
        base.OnViewDisable();

        // Hiding the view also turns banner and icon off, so a later Show starts with both off
        // unless asked otherwise.
        m_doubleCoinsBanner.SetActive(false);
        m_doubleCoinsIcon.SetActive(false);
    }

    protected override void OnViewEnable()
    {
        base.OnViewEnable();
    }

    #region IDoubleCoinsEventListener implementation

    public void OnPowerupAcquired()
    {
        if (!IsViewActive)
            return;
    }

    public void OnPowerupStarted()
    {
        if (!IsViewActive)
            return;

        // The banner appears when the powerup starts only if HomeScene is showing; Show is then
        // called with the banner on and the icon off.
        var cm = Singleton<SceneMgr>.Instance.FindSceneOfType<HomeScene>();
        if (cm.IsViewActive)
        {
            Show(true);
        }
    }

    public void OnPowerupUpdated()
    {
        if (!IsViewActive)
            return;

        if (m_doubleCoinsBanner.activeInHierarchy)
        {
            UpdateDoubleCoinsBannerText();
        }
    }

    public void OnPowerupStopped()
    {
        if (!IsViewActive)
            return;

        SetDoubleCoinsBannerEnabled(false);
        SetDoubleCoinsIconEnabled(false);
    }

    #endregion

    public void SetDoubleCoinsBannerEnabled(bool enabled)
    {
        m_doubleCoinsBanner.SetActive(enabled);
        UpdateDoubleCoinsBannerText();
    }

    public void SetDoubleCoinsIconEnabled(bool enabled)
    {
        m_doubleCoinsIcon.SetActive(enabled);
    }

    private void UpdateDoubleCoinsBannerText()
    {
        int remainingTime = Singleton<DoubleCoinsMgr>.Instance.RemainingTime;

        // Zero seconds left clears the text instead of showing "0s".
        if (remainingTime == 0)
        {
            m_doubleCoinsBannerText.text = string.Empty;
            return;
        }

        var minutes = string.Empty;

        // Example: 125 seconds gives "2m " and "5s", so the banner reads "DOUBLE COINS! 2m 5s";
        // under 60 seconds the minutes part stays empty.
        if (remainingTime >= 60)
            minutes = (remainingTime / 60) + "m ";

        var seconds = remainingTime % 60 + "s";

        m_doubleCoinsBannerText.text = "DOUBLE COINS! " + minutes + seconds;
    }

    public void Show(bool isShowDoubleCoinsBanner = false, bool isShowDoubleCoinsIcon = false)
    {
        SetViewActive(true);

        if (Singleton<DoubleCoinsMgr>.Instance.IsPowerupEnabled)
        {
            SetDoubleCoinsBannerEnabled(isShowDoubleCoinsBanner);
            SetDoubleCoinsIconEnabled(isShowDoubleCoinsIcon);
        }
        else
        {
            SetDoubleCoinsBannerEnabled(false);
            SetDoubleCoinsIconEnabled(false);
        }
    }

    public void ShowWithTransition(bool isShowDoubleCoinsBanner = false, bool isShowDoubleCoinsIcon = false)
    {
        SetViewActive(true);
        if (m_doubleCoinsBanner.activeInHierarchy)
        {
            if (!isShowDoubleCoinsBanner)
            {
                OAnimation.PlayAnimationsInChildren(m_doubleCoinsBanner, "hide");
            }
        }
        else
        {
            m_doubleCoinsBanner.SetActive(Singleton<DoubleCoinsMgr>.Instance.IsPowerupEnabled && isShowDoubleCoinsBanner);

        }

        SetDoubleCoinsIconEnabled(Singleton<DoubleCoinsMgr>.Instance.IsPowerupEnabled && isShowDoubleCoinsIcon);
    }
}
