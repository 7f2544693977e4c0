// Stand-in for the OG app-notice service (server-sent notices): no server, so no notice; Init is
// logged.
using UnityEngine;

public class OGAppNotice : Singleton<OGAppNotice> {

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    public void Init() {
        Debug.Log("OGAppNotice: Init");
    }

    public void _OnApplicationPause(bool pauseStatus) {
        if (m_logEnabled)
            Debug.Log("OGAppNotice: pause " + pauseStatus);
    }
}
