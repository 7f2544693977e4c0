/*
 * An example menu screen. Its one button logs an unlocked-achievement app event through the
 * Facebook SDK, with a description parameter and no numeric value. It then writes a line to the
 * log view saying where the results can be seen.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;
    using UnityEngine;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                // The status text is set before the call, so it shows even if logging itself does
                // nothing visible.
                this.Status = "Logged FB.AppEvent";
                const string logEvent = AppEventName.UnlockedAchievement;
                float? logValue = null;
                var parameters = new Dictionary<string, object>() {
                    { AppEventParameterName.Description, "Clicked 'Log AppEvent' button" }
                };

                FB.LogAppEvent(
                   logEvent,
                   logValue,
                   parameters);

                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
