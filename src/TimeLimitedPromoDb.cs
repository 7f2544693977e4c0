/// <summary>
/// Saved time-limited promo, timed by the app clock. CreatePromo stores a duration and marks it
/// AVAILABLE. StartPromo stamps start and expiry times and becomes ACTIVE only if validation
/// passes. Any failed validation resets every field to INVALID and -1. The time getters return -1
/// unless the promo is ACTIVE.
/// </summary>
[System.Serializable]
public class TimeLimitedPromoDb
{
    /// <summary>
    /// A sentinel; a negative timestamp or a non-positive duration fails IsPromoValid.
    /// </summary>
    private const int DefaultErrorValue = -1;

    public TimeLimitedPromoState State;
    public int TimeAcquiredInAppTimeInSeconds = DefaultErrorValue;
    public int TimeExpirationInAppTimeInSeconds = DefaultErrorValue;
    public int DurationInSeconds = DefaultErrorValue;

    public TimeLimitedPromoDb()
    {
        // A new record starts INVALID with all fields at -1.
        EndPromo();
    }

    public int TimeConsumedInSeconds
    {
        get
        {
            if (State == TimeLimitedPromoState.ACTIVE)
            {
                // Acquired at 1000 with app time 1030 gives 30.
                return RawTimeConsumedInSeconds;
            }
            else
            {
                return DefaultErrorValue;
            }
        }
    }

    private int RawTimeConsumedInSeconds
    {
        get
        {
            return OG.Stats.AppTimeInSeconds - TimeAcquiredInAppTimeInSeconds;
        }
    }

    public int TimeRemainingInSeconds
    {
        get
        {
            if (State == TimeLimitedPromoState.ACTIVE)
            {
                return RawTimeRemainingInSeconds;
            }
            else
            {
                return DefaultErrorValue;
            }
        }
    }

    private int RawTimeRemainingInSeconds
    {
        get
        {
            return TimeExpirationInAppTimeInSeconds - OG.Stats.AppTimeInSeconds;
        }
    }

    public bool CreatePromo(int duration)
    {
        if (duration <= 0)
        {
            return false;
        }

        // No times are stamped here, so an AVAILABLE promo still fails IsPromoValid until
        // StartPromo runs.
        this.DurationInSeconds = duration;
        this.State = TimeLimitedPromoState.AVAILABLE;
        return true;
    }

    public bool StartPromo()
    {
        TimeAcquiredInAppTimeInSeconds = OG.Stats.AppTimeInSeconds;
        // App time 1000 plus duration 600 gives expiry 1600.
        TimeExpirationInAppTimeInSeconds = TimeAcquiredInAppTimeInSeconds + DurationInSeconds;

        // State isn't checked first; a promo never created keeps State INVALID and duration -1, so
        // validation fails and resets it.
        if (ValidatePromo())
        {
            State = TimeLimitedPromoState.ACTIVE;
            return true;
        }

        return false;
    }

    public void EndPromo()
    {
        State = TimeLimitedPromoState.INVALID;
        TimeAcquiredInAppTimeInSeconds = DefaultErrorValue;
        TimeExpirationInAppTimeInSeconds = DefaultErrorValue;
        DurationInSeconds = DefaultErrorValue;
    }

    public bool ValidatePromo()
    {
        if(IsPromoValid)
        {
            return true;
        }
        else
        {
            // Reset the state.
            EndPromo();
            return false;
        }
    }

    public bool IsPromoValid
    {
        get
        {
            int currentTime = OG.Stats.AppTimeInSeconds;

            if (TimeAcquiredInAppTimeInSeconds < 0)
            {
                return false;
            }
            if (TimeExpirationInAppTimeInSeconds < 0)
            {
                return false;
            }
            if (State == TimeLimitedPromoState.INVALID)
            {
                return false;
            }
            if (DurationInSeconds <= 0)
            {
                return false;
            }
            if (currentTime < TimeAcquiredInAppTimeInSeconds)
            {
                return false;
            }
            // Inclusive: at exactly the expiry time the promo is still valid, and one second later
            // it isn't.
            if (currentTime > TimeExpirationInAppTimeInSeconds)
            {
                return false;
            }
            // The expiry must equal start plus duration, so edited or mismatched saved fields
            // fail.
            if (TimeExpirationInAppTimeInSeconds != (TimeAcquiredInAppTimeInSeconds + DurationInSeconds))
            {
                return false;
            }
            if (RawTimeConsumedInSeconds > DurationInSeconds)
            {
                return false;
            }

            return true;
        }
    }

    public bool IsPromoAvailable
    {
        get
        {
            return this.State == TimeLimitedPromoState.AVAILABLE;
        }
    }

    public bool IsPromoActive
    {
        get
        {
            // Unlike ValidatePromo, reading this never resets the record.
            return IsPromoValid && (this.State == TimeLimitedPromoState.ACTIVE);
        }
    }
}
