/*
 * Remotely tunable settings for the double-coins promotion, with defaults used when no remote
 * values are present, plus two retired rate-us fields.
 */
using System;

public class RemoteConfig : RemoteConfigTech {
    public bool Promo_DoubleCoins_Enabled = false;
    public DateTime Promo_DoubleCoins_EndTimeUtc = new DateTime(2016, 1, 2);
    /// <summary>
    /// 30 * 60 = 1800 seconds, matching the 30 minutes stated in the default popup message.
    /// </summary>
    public int Promo_DoubleCoins_DurationInSeconds = 30 * 60;
    public string Promo_DoubleCoins_PopupTitle = "Exciting Holiday Treat!";
    public string Promo_DoubleCoins_PopupMessage = "DOUBLE YOUR COINS for 30 minutes!";
    public string Promo_DoubleCoins_PopupButton = "Awesome!";

    /// <summary>
    /// Obsolete with false produces only a compiler warning, so existing references still build.
    /// </summary>
    [Obsolete("Deprecated Field in app version 4.0", false)]
    public bool RateUsShowOnCanAffordNextCar = true;
    [Obsolete("Deprecated Field in app version 4.0", false)]
    public int RateUsShowConditionToNextCarCoins = 250;
}
