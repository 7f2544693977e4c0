// Stand-in for OGFacebook, the OG wrapper of the Facebook SDK: no sign-in network, so the player
// is never logged in. Share and ScorePostMe are logged and answered "not done" (false) through
// their delegates. The delegates are plain fields: OGEngine assigns them with "=".
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every login-state property returns a fixed false, and Init only logs. Share (which ignores toId)
/// and ScorePostMe log their arguments and, if their delegate is set, call it at once with false.
/// This class calls none of its other delegates.
/// </summary>
public class OGFacebook : Singleton<OGFacebook> {

    private bool m_logEnabled;
    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

    public Action onReadPermissionLoginCompleteDelegate;
    public Action onPublishPermissionLoginCompleteDelegate;
    public Action onLogoutCompleteDelegate;
    public Action<bool> onScorePostMeCompleteDelegate;
    public Action<bool> onScoreGetMeAndFriendsCompleteDelegate;
    public Action<bool> onScoreDeleteMeCompleteDelegate;
    public Action<bool> onSendInviteRequestCompleteDelegate;
    public Action<bool> OnSendAndShareCustomStoryCompleteDelegate;
    public Action<bool> onRefreshGiftRequestsCompleteDelegate;
    public Action<List<string>> onReceiveGiftCompleteDelegate;
    public Action<bool> onSendGiftRequestCompleteDelegate;
    public Action<bool> onSendAskforRequestCompleteDelegate;
    public Action<bool> onReplyAskforRequestCompleteDelegate;

    public bool IsAppLoggedIn { get { return false; } }
    public bool IsGetReadPermission { get { return false; } }
    public bool IsGetPublishPermission { get { return false; } }

    public void Init() {
        Debug.Log("OGFacebook: Init (not logged in)");
    }

    public void Share(string toId, string title, string description, string shareUrl, string photoUrl) {
        Debug.LogFormat("OGFacebook: Share \"{0}\" \"{1}\" {2} {3} (not logged in)", title, description, shareUrl, photoUrl);
        if (OnSendAndShareCustomStoryCompleteDelegate != null)
            OnSendAndShareCustomStoryCompleteDelegate(false);
    }

    public void ScorePostMe(int score) {
        Debug.Log("OGFacebook: ScorePostMe " + score + " (not logged in)");
        if (onScorePostMeCompleteDelegate != null)
            onScorePostMeCompleteDelegate(false);
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGFacebook ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            LogEnabled = !LogEnabled;
            OGUtil.SendStatusToBackdoor("OGFacebook Log Enabled = " + LogEnabled);
        });
    }
}
