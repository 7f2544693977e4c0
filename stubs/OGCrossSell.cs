// Stand-in for the OG cross-sell service (full-screen ads for the studio's other apps, from a
// server's list): there is no list, so it never has an ad to show and no app is ever reported
// installed. DisableFullAd (the remove-ads purchase) is kept in PlayerPrefs.
using UnityEngine;
using System;
using System.Collections.Generic;

public class OGCrossSell : Singleton<OGCrossSell> {

    private const string FullAdDisabledPrefKey = "OGCrossSell_FullAdDisabled";

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    public Action onAdPopupDelegate;
    public Action onCrossButtonClickedDelegate;
    public Action onTickButtonClickedDelegate;
    public Action<List<CsApp>> onAppInstalledDelegate;

    public void Init(string sku, string serverHostName, string environment, int downloadConfigOnlyAfterXHours) {
        Debug.Log("OGCrossSell: Init (" + environment + ")");
    }

    /// <summary>
    /// Shows nothing: there is no cross-sell ad without the server's list.
    /// </summary>
    public bool ShowFullAdIfConditionsAndTimingOk() {
        if (m_logEnabled)
            Debug.Log("OGCrossSell: no full ad to show" + (PlayerPrefs.GetInt(FullAdDisabledPrefKey, 0) == 1 ? " (disabled)" : ""));
        return false;
    }

    public void DisableFullAd() {
        PlayerPrefs.SetInt(FullAdDisabledPrefKey, 1);
        PlayerPrefs.Save();
        Debug.Log("OGCrossSell: full ad disabled");
    }

    public void _OnApplicationPause(bool pauseStatus) {
        if (m_logEnabled)
            Debug.Log("OGCrossSell: pause " + pauseStatus);
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGCrossSell ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            LogEnabled = !LogEnabled;
            OGUtil.SendStatusToBackdoor("OGCrossSell Log Enabled = " + LogEnabled);
        });
    }
}
