// Stand-in for the OG rate-us service: it asks through OGNativeHelper.ShowAlert with the texts Init
// received (the in-review texts while RemoteConfig.InReview) and reports the answer through
// onRateUsAlertClosedDelegate(isYes, isIncent). Button 0 is "No, thanks", button 1 is "Rate Now";
// Yes opens the store page and shows the thank-you alert; there is no rating tutorial, so it is
// reported closed at once.
// The incentive prompt is offered once, and at most maxNumOfFeedbackPrompt prompts are shown on
// their own (both kept in PlayerPrefs).
using UnityEngine;
using System;

public class OGRateUs : Singleton<OGRateUs> {

    private const string IncentOfferedPrefKey = "OGRateUs_IncentOffered";
    private const string NumOfPromptsPrefKey = "OGRateUs_NumOfPrompts";
    private const int YesButton = 1;

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    public Action<bool, bool> onRateUsAlertClosedDelegate;
    public Action onRateUsAlertShownDelegate;
    public Action onRateUsTutorialClosedDelegate;

    private string m_iosAppId;
    private string m_androidPackageName;
    private int m_maxNumOfFeedbackPrompt;
    // Each holds ask title, ask message, thank title, thank message.
    private string[] m_inReviewTexts;
    private string[] m_nonIncentTexts;
    private string[] m_incentTexts;

    private string[] m_askedTexts;
    private bool m_askedIsIncent;

    public void Init(string sku, string iosAppId, string androidPackageName, string serverHostName, int maxNumOfFeedbackPrompt,
                     string askTitleInReview, string askMsgInReview, string thankTitleInReview, string thankMsgInReview,
                     string askTitleNonIncent, string askMsgNonIncent, string thankTitleNonIncent, string thankMsgNonIncent,
                     string askTitleIncent, string askMsgIncent, string thankTitleIncent, string thankMsgIncent) {
        m_iosAppId = iosAppId;
        m_androidPackageName = androidPackageName;
        m_maxNumOfFeedbackPrompt = maxNumOfFeedbackPrompt;
        m_inReviewTexts = new[] { askTitleInReview, askMsgInReview, thankTitleInReview, thankMsgInReview };
        m_nonIncentTexts = new[] { askTitleNonIncent, askMsgNonIncent, thankTitleNonIncent, thankMsgNonIncent };
        m_incentTexts = new[] { askTitleIncent, askMsgIncent, thankTitleIncent, thankMsgIncent };
        Debug.Log("OGRateUs: Init");
    }

    /// <summary>
    /// The player asked (Rate us button): always shown, never incentivised.
    /// </summary>
    public bool ShowNonincentRateUs() {
        Ask(OG.Remote.Config.InReview ? m_inReviewTexts : m_nonIncentTexts, false);
        return true;
    }

    /// <summary>
    /// Shown on its own after a run. In review it asks without incentive; otherwise the incentive
    /// is offered once. Returns whether an alert was shown.
    /// </summary>
    public bool ShowIncentRateUsIfConditionsAndTimingOk() {
        int numOfPrompts = PlayerPrefs.GetInt(NumOfPromptsPrefKey, 0);
        bool inReview = OG.Remote.Config.InReview;
        if (numOfPrompts >= m_maxNumOfFeedbackPrompt || (!inReview && PlayerPrefs.GetInt(IncentOfferedPrefKey, 0) == 1)) {
            if (m_logEnabled)
                Debug.Log("OGRateUs: no prompt (" + numOfPrompts + " shown)");
            return false;
        }
        if (!inReview)
            PlayerPrefs.SetInt(IncentOfferedPrefKey, 1);
        PlayerPrefs.SetInt(NumOfPromptsPrefKey, numOfPrompts + 1);
        PlayerPrefs.Save();
        Ask(inReview ? m_inReviewTexts : m_incentTexts, !inReview);
        return true;
    }

    private void Ask(string[] texts, bool isIncent) {
        if (texts == null)
            return;
        m_askedTexts = texts;
        m_askedIsIncent = isIncent;
        Debug.Log("OGRateUs: ask" + (isIncent ? " (incent)" : ""));
        OG.NativeHelper.ShowAlert(texts[0], texts[1], "No, thanks", "Rate Now", OnAskDismissed);
        if (onRateUsAlertShownDelegate != null)
            onRateUsAlertShownDelegate();
    }

    private void OnAskDismissed(int buttonIndex) {
        bool isYes = buttonIndex == YesButton;
        bool isIncent = m_askedIsIncent;
        Debug.Log("OGRateUs: answer " + (isYes ? "yes" : "no") + (isIncent ? " (incent)" : ""));
        if (onRateUsAlertClosedDelegate != null)
            onRateUsAlertClosedDelegate(isYes, isIncent);
        if (isYes) {
            OG.NativeHelper.OpenDeviceAppStore(m_iosAppId, m_androidPackageName);
            OG.NativeHelper.ShowAlert(m_askedTexts[2], m_askedTexts[3], "OK", null);
            // There is no rating tutorial to show, so it counts as closed once the thanks are shown.
            if (onRateUsTutorialClosedDelegate != null)
                onRateUsTutorialClosedDelegate();
        }
    }

    public void _OnApplicationPause(bool pauseStatus) {
        if (m_logEnabled)
            Debug.Log("OGRateUs: pause " + pauseStatus);
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGRateUs ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            LogEnabled = !LogEnabled;
            OGUtil.SendStatusToBackdoor("OGRateUs Log Enabled = " + LogEnabled);
        });
    }
}
