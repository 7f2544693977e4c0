/*
 * Runs the double-coins powerup as a state machine that keeps its data in the saved GameDb record.
 * AcquirePowerup sets ACQUIRED. StartPowerup stamps an expiry from the app clock and sets ENABLED.
 * Expiry or StopPowerup returns to DISABLED. Init must run first: it creates the listener set and
 * rebuilds the state from the saved record. OnEverySecond drives the expiry check, and every
 * change notifies the registered listeners.
 */
using System.Collections.Generic;

public class DoubleCoinsMgr : Singleton<DoubleCoinsMgr>
{
    #region Properties
    public DoubleCoinsPowerupState State { get; private set; }

    public bool IsPowerupAcquired
    {
        get
        {
            return State == DoubleCoinsPowerupState.ACQUIRED;
        }
    }

    public bool IsPowerupEnabled
    {
        get
        {
            return State == DoubleCoinsPowerupState.ENABLED;
        }
    }

    public int RemainingTime
    {
        get 
        {
            if(State == DoubleCoinsPowerupState.ENABLED) {
                // Example: expiry 1300, app time 1240, gives 60; it can be zero or negative until
                // the next UpdatePowerup stops the powerup.
                int remainingTime = Db.expirationInAppTimeInSeconds - OG.Stats.AppTimeInSeconds;
                return remainingTime;
            }
            else
            {
                return 0;
            }
        }
    }
    #endregion

    #region Private Properties
    private DoubleCoinsDb Db
    {
        get
        {
            // Read through on every access, so writes to Db change the saved GameDb object
            // directly.
            return OG.Datastore.GameDb.doubleCoins;
        }
    }
    #endregion

    /// <summary>
    /// A HashSet, so adding a listener twice registers it once; it is null until Init, which the
    /// notify methods guard against.
    /// </summary>
    protected HashSet<IDoubleCoinsEventListener> m_doubleCoinsEventListeners;

    #region Public Methods
    public void Init()
    {
        m_doubleCoinsEventListeners = new HashSet<IDoubleCoinsEventListener>();
        State = DoubleCoinsPowerupState.DISABLED;

        // Rebuild from the saved record: a powerup with positive duration is ENABLED if an expiry
        // was stamped, otherwise ACQUIRED; any other record is wiped.
        if (Db.hasPowerup)
        {
            if (Db.duration > 0)
            {
                if (Db.expirationInAppTimeInSeconds > 0)
                {
                    State = DoubleCoinsPowerupState.ENABLED;
                }
                else
                {
                    State = DoubleCoinsPowerupState.ACQUIRED;
                }
            }
            else
            {
                ResetDb();
            }
        }
        else
        {
            ResetDb();
        }

        // Expires a restored powerup at once if its time has passed: expiry 500 at app time 600
        // stops it.
        UpdatePowerup();
    }

    public void OnEverySecond(int appTimeInSecond) {
        UpdatePowerup();
    }

    public void AcquirePowerup(int duration)
	{
		// Any earlier record is cleared first, so a new acquisition replaces the old one; a
		// non-positive duration returns after the clear with no notification.
		ResetDb ();

		if (duration <= 0)
		{
            return;
		}

		Db.duration = duration;
		Db.hasPowerup = true;
		State = DoubleCoinsPowerupState.ACQUIRED;

		NotifyPowerupAcquired ();
	}

	public void StartPowerup()
	{
		if( State != DoubleCoinsPowerupState.ACQUIRED )
		{
            return;
		}

        // Only from ACQUIRED: app time 1000 plus duration 300 stamps expiry 1300.
        Db.expirationInAppTimeInSeconds = OG.Stats.AppTimeInSeconds + Db.duration;
        State = DoubleCoinsPowerupState.ENABLED;
        NotifyPowerupStarted();
	}
	
	public void UpdatePowerup()
	{
        if (State != DoubleCoinsPowerupState.ENABLED)
        {
            return;
        }
        else
        {
            int currentTime = OG.Stats.AppTimeInSeconds;
            // Inclusive: at app time 1300 with expiry 1300 the powerup stops.
            if (currentTime >= Db.expirationInAppTimeInSeconds)
            {
                StopPowerup();
            }
            else
            {
                NotifyPowerupUpdated();
            }
        }
	}

	public void StopPowerup()
	{
		// The record is cleared and the state set before listeners are told, so they see the
		// stopped powerup.
		ResetDb ();
		State = DoubleCoinsPowerupState.DISABLED;

		NotifyPowerupStopped ();
	}
    #endregion

    #region Private Methods
    private void NotifyPowerupAcquired()
    {
        if (m_doubleCoinsEventListeners == null)
        {
            return;
        }

        foreach (IDoubleCoinsEventListener listener in m_doubleCoinsEventListeners)
        {
            listener.OnPowerupAcquired();
        }
    }

    private void NotifyPowerupStarted()
    {
        if (m_doubleCoinsEventListeners == null)
        {
            return;
        }

        foreach (IDoubleCoinsEventListener listener in m_doubleCoinsEventListeners)
        {
            listener.OnPowerupStarted();
        }
    }

    private void NotifyPowerupUpdated()
    {
        if (m_doubleCoinsEventListeners == null)
        {
            return;
        }

        foreach (IDoubleCoinsEventListener listener in m_doubleCoinsEventListeners)
        {
            listener.OnPowerupUpdated();
        }
    }

    private void NotifyPowerupStopped()
    {
        if (m_doubleCoinsEventListeners == null)
        {
            return;
        }

        foreach (IDoubleCoinsEventListener listener in m_doubleCoinsEventListeners)
        {
            listener.OnPowerupStopped();
        }
    }

    public void AddDoubleCoinsEventListener(IDoubleCoinsEventListener listener)
    {
        m_doubleCoinsEventListeners.Add(listener);
    }

	private void ResetDb() {
		Db.duration = 0;
		Db.expirationInAppTimeInSeconds = 0;
		Db.hasPowerup = false;
	}
    #endregion
}
