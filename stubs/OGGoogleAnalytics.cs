// Stand-in for the OG Google Analytics tracker: no server, Init is logged and nothing is sent.
using UnityEngine;

public class OGGoogleAnalytics : Singleton<OGGoogleAnalytics> {

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    public void Init(string iosTrackingId, string androidTrackingId, bool dispatchOnStart, bool reportUncaughtExceptions) {
        Debug.Log("OGGoogleAnalytics: Init");
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGGoogleAnalytics ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            LogEnabled = !LogEnabled;
            OGUtil.SendStatusToBackdoor("OGGoogleAnalytics Log Enabled = " + LogEnabled);
        });
    }
}
