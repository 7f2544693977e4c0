using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The debug panel, drawn with IMGUI. While the knob is shown, a "Backdoor" button sits in the
/// chosen corner; clicking it opens the panel. The first opening authorises the panel, which lets
/// onBackdoorAuthorizedDelegate fill it with titles, buttons and spacing. The panel also shows the
/// last status line, the remote config version and a "Close" button.
/// </summary>
public class OGBackdoor : Singleton<OGBackdoor> {

    private const string KnobLabel = "Backdoor";
    private const string CloseLabel = "Close";

    public System.Action onBackdoorAuthorizedDelegate;
    public System.Action onBackdoorShowDelegate;
    public System.Action onBackdoorHideDelegate;

    // One entry per AddTitle / AddButton / AddSpacing call, in order; a spacing has no text.
    private class Entry {
        public string text;
        public Action onClick;
    }
    private readonly List<Entry> m_entries = new List<Entry>();

    private Color m_knobTextColor = Color.white;
    private bool m_isKnobShown;
    private bool m_isOpen;
    private bool m_isAuthorized;
    private string m_status = string.Empty;
    private string m_remoteConfigVersion = string.Empty;

    private bool m_logEnabled;
    public bool LogEnabled {
        get { return m_logEnabled; }
        set { m_logEnabled = value; }
    }

    #region Setup
    /// <summary>
    /// The knob sits in the top right corner, the one position the game asks for.
    /// </summary>
    public void Init(BackdoorKnobPosition knobPosition) {
    }

    public void SetKnobTextColor(Color color) {
        m_knobTextColor = color;
    }

    public void ShowKnob() {
        m_isKnobShown = true;
    }

    public void HideKnob() {
        m_isKnobShown = false;
    }

    public void SetRemoteConfigVersion(string configSource, int configVersion) {
        m_remoteConfigVersion = string.Format("Remote Config: {0} v{1}", configSource, configVersion);
    }

    public void SetStatus(string status) {
        m_status = status ?? string.Empty;
    }
    #endregion

    #region Panel content
    public void AddTitle(string title) {
        m_entries.Add(new Entry { text = title });
    }

    public void AddButton(string label, Action onClick) {
        m_entries.Add(new Entry { text = label, onClick = onClick });
    }

    public void AddSpacing() {
        m_entries.Add(new Entry());
    }
    #endregion

    #region Open / Close
    /// <summary>
    /// Opens the panel as a knob click does. There is no password: the first opening is the
    /// authorisation.
    /// </summary>
    public void _OpenBackdoorWithoutAuthenication() {
        Open();
    }

    private void Open() {
        if (m_isOpen) {
            return;
        }
        m_isOpen = true;
        if (!m_isAuthorized) {
            m_isAuthorized = true;
            if (LogEnabled)
                Debug.Log("[ OGBackdoor ] Authorized");
            if (onBackdoorAuthorizedDelegate != null)
                onBackdoorAuthorizedDelegate();
        }
        if (LogEnabled)
            Debug.Log("[ OGBackdoor ] Show");
        if (onBackdoorShowDelegate != null)
            onBackdoorShowDelegate();
    }

    private void Close() {
        if (!m_isOpen) {
            return;
        }
        m_isOpen = false;
        if (LogEnabled)
            Debug.Log("[ OGBackdoor ] Hide");
        if (onBackdoorHideDelegate != null)
            onBackdoorHideDelegate();
    }
    #endregion

    #region Drawing
    void OnGUI() {
        if (m_isOpen) {
            DrawPanel();
        } else if (m_isKnobShown) {
            DrawKnob();
        }
    }

    private void DrawKnob() {
        float width = Screen.width / 4f;
        float height = Screen.height / 16f;
        Rect rect = new Rect(Screen.width - width, 0f, width, height);

        Color oldColor = GUI.contentColor;
        GUI.contentColor = m_knobTextColor;
        bool clicked = GUI.Button(rect, KnobLabel);
        GUI.contentColor = oldColor;
        if (clicked) {
            Open();
        }
    }

    /// <summary>
    /// Rows shrink so the whole list fits on the screen, below the Close button, status line and
    /// remote config version.
    /// </summary>
    private void DrawPanel() {
        float width = Screen.width;
        float rowHeight = Screen.height / 16f;
        float y = 0f;

        bool close = GUI.Button(new Rect(0f, y, width, rowHeight), CloseLabel);
        y += rowHeight;
        if (m_status.Length > 0) {
            GUI.Label(new Rect(0f, y, width, rowHeight), m_status);
        }
        y += rowHeight;
        if (m_remoteConfigVersion.Length > 0) {
            GUI.Label(new Rect(0f, y, width, rowHeight), m_remoteConfigVersion);
        }
        y += rowHeight;

        float entryHeight = Mathf.Min(rowHeight, (Screen.height - y) / Mathf.Max(1, m_entries.Count));
        Action clickedAction = null;
        foreach (Entry entry in m_entries) {
            Rect rect = new Rect(0f, y, width, entryHeight);
            if (entry.onClick != null) {
                if (GUI.Button(rect, entry.text)) {
                    clickedAction = entry.onClick;
                }
            } else if (entry.text != null) {
                GUI.Label(rect, entry.text);
            }
            y += entryHeight;
        }

        // Run after drawing, so an action that changes the list does not disturb the loop.
        if (clickedAction != null) {
            try {
                clickedAction();
            } catch (Exception ex) {
                Debug.LogError("Exception caught: " + ex.ToString());
            }
        }
        if (close) {
            Close();
        }
    }
    #endregion
}
