// Stand-in for the OG remote config service (the server's answer is a TSV file).
// Config holds RemoteConfig's local defaults; a refresh reads the file named by the environment
// variable GAME_REMOTE_CONFIG (lines "name<TAB>value<TAB>type", see TSVReader.ParseToDictWithType)
// and sets the fields of those names. No variable or no file leaves the defaults.
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;

public class OGRemote : Singleton<OGRemote> {

    public const string ConfigFileVariable = "GAME_REMOTE_CONFIG";

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    private RemoteConfig m_config = new RemoteConfig();
    public RemoteConfig Config { get { return m_config; } }

    /// <summary>
    /// Fired after a refresh, one frame after it was read (as a server's answer would come), so the
    /// handlers added after Init get it.
    /// </summary>
    public Action<bool> onRemoteConfigRefreshedDelegate;

    private int m_lastConfigVersion = new RemoteConfig().ConfigVersion;

    public void Init(string sku, string serverHostName) {
        Debug.Log("OGRemote: Init (" + sku + ")");
        Refresh();
    }

    /// <summary>
    /// Returns false when there is no file to read or it could not be read.
    /// </summary>
    public bool Refresh() {
        string path = Environment.GetEnvironmentVariable(ConfigFileVariable);
        if (string.IsNullOrEmpty(path) || !File.Exists(path)) {
            if (m_logEnabled)
                Debug.Log("OGRemote: no config file, local defaults kept");
            return false;
        }

        RemoteConfig config = new RemoteConfig();
        try {
            // TSVReader splits on \n only and rejects the empty line after a trailing newline.
            string text = File.ReadAllText(path).Replace("\r\n", "\n").TrimEnd('\n');
            if (text.Length > 0) {
                foreach (DictionaryEntry entry in TSVReader.ParseToDictWithType(text))
                    SetField(config, (string)entry.Key, entry.Value);
            }
        } catch (Exception ex) {
            Debug.LogError("OGRemote: cannot read " + path + ": " + ex.Message);
            return false;
        }

        m_config = config;
        bool isNewVersion = config.ConfigVersion != m_lastConfigVersion;
        m_lastConfigVersion = config.ConfigVersion;
        Debug.Log("OGRemote: config version " + config.ConfigVersion + " read from " + path);
        StartCoroutine(FireRefreshed(isNewVersion));
        return true;
    }

    private IEnumerator FireRefreshed(bool isNewVersion) {
        yield return null;
        if (onRemoteConfigRefreshedDelegate != null)
            onRemoteConfigRefreshedDelegate(isNewVersion);
    }

    private void SetField(RemoteConfig config, string name, object value) {
        FieldInfo field = typeof(RemoteConfig).GetField(name, BindingFlags.Public | BindingFlags.Instance);
        if (field == null) {
            Debug.LogWarning("OGRemote: no config field " + name);
            return;
        }
        try {
            object converted;
            if (field.FieldType == typeof(DateTime))
                converted = DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture,
                                           DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            else
                converted = Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture);
            field.SetValue(config, converted);
            if (m_logEnabled)
                Debug.Log("OGRemote: " + name + " = " + converted);
        } catch (Exception ex) {
            Debug.LogWarning("OGRemote: bad value for " + name + ": " + ex.Message);
        }
    }

    public void _OnApplicationPause(bool pauseStatus) {
        if (m_logEnabled)
            Debug.Log("OGRemote: pause " + pauseStatus);
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGRemote ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            LogEnabled = !LogEnabled;
            OGUtil.SendStatusToBackdoor("OGRemote Log Enabled = " + LogEnabled);
        });
        OG.Backdoor.AddButton("Refresh Remote Config", delegate {
            bool read = Refresh();
            OGUtil.SendStatusToBackdoor(read ? "Remote Config Version = " + m_config.ConfigVersion : "No remote config file");
        });
    }
}
