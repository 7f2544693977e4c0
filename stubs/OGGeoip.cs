// Stand-in for the OG geo-IP lookup: no server; the country code comes from the environment
// variable GAME_COUNTRY (an ISO code such as "US"), empty when it is not set.
using UnityEngine;
using System;

public class OGGeoip : Singleton<OGGeoip> {

    public const string CountryVariable = "GAME_COUNTRY";

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    public string CountryIsoCode {
        get { return Environment.GetEnvironmentVariable(CountryVariable) ?? string.Empty; }
    }

    public void Init() {
        Debug.Log("OGGeoip: Init (country \"" + CountryIsoCode + "\")");
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGGeoip ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            LogEnabled = !LogEnabled;
            OGUtil.SendStatusToBackdoor("OGGeoip Log Enabled = " + LogEnabled);
        });
    }
}
