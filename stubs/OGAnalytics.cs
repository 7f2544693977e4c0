// Stand-in for the OG analytics service (built on the GameAnalytics SDK): no server, each event
// is written to the log. Ids sent "only once" are remembered in AnalyticsDb.uniqueEventIds
// through the datastore.
using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// Each event method only writes its arguments to the Unity log, and Init ignores every key and
/// list it gets. DesignEventOnlyOnce splits the stored id string at ';' and returns if the id is
/// already there; otherwise it appends the id plus ';', saves the model, and then logs through
/// DesignEvent.
/// </summary>
public class OGAnalytics : Singleton<OGAnalytics> {

    private const char IdSeparator = ';';

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    public void Init(string gameKeyIOS, string secretKeyIOS, string gameKeyAndroid, string secretKeyAndroid,
                     string[] customDimensions01, string[] customDimensions02, string[] customDimensions03,
                     string[] resourceCurrencies, string[] resourceItemTypes) {
        Debug.Log("OGAnalytics: Init");
    }

    public void ResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) {
        Debug.LogFormat("OGAnalytics: ResourceEvent {0} {1} {2} {3} {4}", flowType, currency, amount, itemType, itemId);
    }

    public void DesignEvent(string part1, string part2, string part3, float value) {
        Debug.LogFormat("OGAnalytics: DesignEvent {0}:{1}:{2} {3}", part1, part2, part3, value);
    }

    /// <summary>
    /// Sends the event the first time this id is seen on this device, and never again.
    /// </summary>
    public void DesignEventOnlyOnce(string uniqueEventId, string part1, string part2, string part3, float value) {
        AnalyticsDb db = OG.Datastore.GetModel<AnalyticsDb>();
        string ids = db.uniqueEventIds ?? string.Empty;
        if (System.Array.IndexOf(ids.Split(IdSeparator), uniqueEventId) >= 0) {
            if (m_logEnabled)
                Debug.Log("OGAnalytics: already sent " + uniqueEventId);
            return;
        }
        db.uniqueEventIds = ids + uniqueEventId + IdSeparator;
        OG.Datastore.SaveModelToDisk<AnalyticsDb>();
        DesignEvent(part1, part2, part3, value);
    }

    public void DesignEventSplitNTimes(string part1, string part2, string part3, float value) {
        Debug.LogFormat("OGAnalytics: DesignEventSplitNTimes {0}:{1}:{2} {3}", part1, part2, part3, value);
    }

    public void EndlessProgressEvent(int lastScore, int secondLastHighscore, string levelUnit, int[] intervals) {
        Debug.LogFormat("OGAnalytics: EndlessProgressEvent lastScore={0}{2} secondLastHighscore={1}{2} intervals={{{3}}}",
                        lastScore, secondLastHighscore, levelUnit,
                        intervals == null ? string.Empty : string.Join(",", intervals));
    }

    public void _OnApplicationPause(bool pauseStatus) {
        if (m_logEnabled)
            Debug.Log("OGAnalytics: pause " + pauseStatus);
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGAnalytics ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            LogEnabled = !LogEnabled;
            OGUtil.SendStatusToBackdoor("OGAnalytics Log Enabled = " + LogEnabled);
        });
    }
}
