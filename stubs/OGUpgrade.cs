// Stand-in for the OG app-upgrade prompt service: no store to compare versions with, so it never
// asks for an upgrade; Init is logged.
using UnityEngine;

public class OGUpgrade : Singleton<OGUpgrade> {

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    public void Init() {
        Debug.Log("OGUpgrade: Init");
    }

    public void _OnApplicationPause(bool pauseStatus) {
        if (m_logEnabled)
            Debug.Log("OGUpgrade: pause " + pauseStatus);
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGUpgrade ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            LogEnabled = !LogEnabled;
            OGUtil.SendStatusToBackdoor("OGUpgrade Log Enabled = " + LogEnabled);
        });
    }
}
