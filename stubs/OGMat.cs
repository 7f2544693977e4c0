// Stand-in for OGMat, the OG wrapper of the MAT (Mobile App Tracking) SDK: no tracking server,
// Init and measured events are logged. Both API generations the code calls are here.
using UnityEngine;

public class OGMat : Singleton<OGMat> {

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    public void Init() {
        Debug.Log("OGMat: Init");
    }

    public void Init(string advertiserId, string conversionKey) {
        Debug.Log("OGMat: Init (advertiser " + advertiserId + ")");
    }

    public void EnableLogging(bool enable) {
        LogEnabled = enable;
    }

    public void MeasureEvent(string eventName) {
        Debug.Log("OGMat: MeasureEvent " + eventName);
    }

    public void _OnApplicationPause(bool pauseStatus) {
        if (m_logEnabled)
            Debug.Log("OGMat: pause " + pauseStatus);
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGMat ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            LogEnabled = !LogEnabled;
            OGUtil.SendStatusToBackdoor("OGMat Log Enabled = " + LogEnabled);
        });
    }
}
