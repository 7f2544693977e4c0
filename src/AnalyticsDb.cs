/*
 * Holds one player's analytics counters, grouped into usage, player, game and custom-dimension
 * records, with first and last active dates and a string of event ids. Each "Intervaled" property
 * computes nothing itself. It passes its raw counter, plus a fixed ascending list of steps, to
 * OGUtil.RoundUpToNearestNumber on every read.
 */
using UnityEngine;
using System;

public class AnalyticsDb {
  public float secondsAppActive;

  public UsageAttribute usageAttributes = new UsageAttribute();
  public PlayerAttribute playerAttributes = new PlayerAttribute();
  public GameAttributes gameAttributes = new GameAttributes();
  public CustomDimension customDimension = new CustomDimension();

  /// <summary>
  /// Both dates take the current UTC date with the time cut to midnight when the object is built. A
  /// fresh instance therefore counts today as both its first and its last active day.
  /// </summary>
  public DateTime dateTimeFirstActive   = DateTime.UtcNow.Date;
  public DateTime dateTimeLastActive 		= DateTime.UtcNow.Date;

  public string uniqueEventIds = string.Empty;

  public class PlayerAttribute {
    public int highscore = 0;
    public int retries = 0;
    public int coinsEarned = 0;
    public int coinsUsed = 0;
    /// <summary>
    /// Starts at 1 rather than 0, unlike every other counter here.
    /// </summary>
    public int charactersUnlocked = 1;

    /// <summary>
    /// Unlike the retry and coin step lists, this list has no 0 entry and begins at 5.
    /// </summary>
    public int highscoreIntervaled { get { return OGUtil.RoundUpToNearestNumber (highscore,   new int[] { 5, 10, 20, 30, 40, 50, 100, 200, 500, 1000 }); } }
    public int retriesIntervaled { get { return OGUtil.RoundUpToNearestNumber (retries,     new int[] {0, 10, 25, 50, 75, 100, 200, 300, 400, 500, 1000, 5000, 10000 }); } }
    public int coinsEarnedIntervaled { get { return OGUtil.RoundUpToNearestNumber (coinsEarned, new int[] {0, 10, 25, 50, 75, 100, 200, 300, 400, 500, 1000, 5000, 10000 }); } }

  }

  public class GameAttributes {

    public int lastScore = 0;
    public int lastCoinEarned = 0;
    public bool lastIsNewHighscore = false;
    public string lastCharacterUsed = string.Empty;

  }

  public class UsageAttribute {
    public int daysSinceFirstActive = 0;
    public int daysActive = 0;
    public int minutesSpent = 0;

    public int daysSinceFirstActiveIntervaled { get { return OGUtil.RoundUpToNearestNumber (daysSinceFirstActive,   new int[] { 0, 1, 3, 5, 10, 15, 20, 25, 30, 60, 90, 180 }); } }
    public int daysActiveIntervaled { get { return OGUtil.RoundUpToNearestNumber (daysActive, new int[] { 0, 1, 3, 5, 10, 15, 20, 25, 30, 60, 90, 180 }); } }
    public int minutesSpentIntervaled { get { return OGUtil.RoundUpToNearestNumber (minutesSpent, new int[] { 0, 1, 3, 5, 10, 20, 30, 60, 120, 300, 600, 1800 }); } }
  }

  public class CustomDimension {
    public int minutesSpent = 0;
    /// <summary>
    /// This minutesSpent is separate from UsageAttribute.minutesSpent and is bucketed by a coarser
    /// five-step list, so each field must be updated on its own.
    /// </summary>
    public int minutesSpentIntervaled { get { return OGUtil.RoundUpToNearestNumber (minutesSpent, new int[] { 1, 3, 10, 60, 180 }); } }
  }

}
