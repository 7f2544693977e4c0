using UnityEngine;

/// <summary>
/// App time: whole seconds the app has run, counted from unscaled frame time (so it runs while the
/// game is paused with timeScale 0, and not while the app is closed), kept across launches in
/// PlayerPrefs. Fires onEverySecondDelegate once per new second and onEveryMinuteDelegate once
/// per new minute.
/// </summary>
public class OGStats : Singleton<OGStats> {

    private const string AppTimeKey = "OGStats.AppTimeInSeconds";
    /// <summary>
    /// Float frame steps do not add up to exactly one second (50 x 0.02f is just below 1), so a
    /// second counts as passed this close to it.
    /// </summary>
    private const double SecondTolerance = 0.001;

    public System.Action<int> onEverySecondDelegate;
    public System.Action<int> onEveryMinuteDelegate;

    private bool m_isInit;
    private int m_appTimeInSeconds;
    private double m_secondTimer;

    private bool m_logEnabled;
    public bool LogEnabled {
        get { return m_logEnabled; }
        set { m_logEnabled = value; }
    }

    public int AppTimeInSeconds {
        get { return m_appTimeInSeconds; }
    }

    public int AppTimeInMinutes {
        get { return m_appTimeInSeconds / 60; }
    }

    public void Init() {
        m_appTimeInSeconds = PlayerPrefs.GetInt(AppTimeKey, 0);
        m_secondTimer = 0;
        m_isInit = true;
        if (LogEnabled)
            Debug.Log("[ OGStats ] AppTimeInSeconds = " + m_appTimeInSeconds);
    }

    void Update() {
        if (!m_isInit) {
            return;
        }
        m_secondTimer += Time.unscaledDeltaTime;
        while (m_secondTimer >= 1.0 - SecondTolerance) {
            m_secondTimer -= 1.0;
            m_appTimeInSeconds++;
            // Saved every second, so a launch after an abrupt quit continues from here.
            PlayerPrefs.SetInt(AppTimeKey, m_appTimeInSeconds);
            PlayerPrefs.Save();

            if (onEverySecondDelegate != null)
                onEverySecondDelegate(m_appTimeInSeconds);
            if (m_appTimeInSeconds % 60 == 0) {
                if (LogEnabled)
                    Debug.Log("[ OGStats ] AppTimeInMinutes = " + AppTimeInMinutes);
                if (onEveryMinuteDelegate != null)
                    onEveryMinuteDelegate(AppTimeInMinutes);
            }
        }
    }

    public void _OnApplicationPause(bool pauseStatus) {
        if (pauseStatus && m_isInit) {
            PlayerPrefs.SetInt(AppTimeKey, m_appTimeInSeconds);
            PlayerPrefs.Save();
        }
    }
}
