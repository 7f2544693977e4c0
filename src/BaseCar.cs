/*
 * Drives a physics car: each physics step it passes the current movement command to its listener
 * components. When spawned it moves to a start position and applies the active car's skin, and it
 * turns coin trigger hits into currency. The car theme is looked up by the active car name stored
 * in the game database.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class BaseCar : MonoBehaviour
{
	public BaseCarMovementListener[] m_carMovementListeners;

	public CarMovement CurrentCarMovement { get; set; }

	public Rigidbody2D MyRigidbody2D { get; private set; }
	public SpriteSwapper MySpriteSwapper { get; private set; }

	public virtual void Awake()
	{
		MyRigidbody2D = GetComponent<Rigidbody2D>();
		MySpriteSwapper = GetComponent<SpriteSwapper>();
	}

	public virtual void FixedUpdate()
	{
		// Every listener gets the same command on every fixed step, including repeated OnStop
		// calls while stopped.
		foreach (BaseCarMovementListener listener in m_carMovementListeners)
		{
			switch(CurrentCarMovement)
			{
			case CarMovement.Forward:
				listener.OnMoveForward();
				break;
			case CarMovement.Backward:
				listener.OnMoveBackward();
				break;
			case CarMovement.Stop:
				listener.OnStop();
				break;
			}
		}
	}

	public Vector3 m_startPosition = new Vector3(33f, -4.07f);

	public virtual void OnInstantiate()
	{
		gameObject.transform.position = m_startPosition;

		if (MySpriteSwapper != null)
		{
			MySpriteSwapper.ApplySkin(OG.Datastore.GameDb.activeCar);
		}
	}

	public virtual void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "spinnycar-coin")
		{
			Coin coin = col.gameObject.GetComponent<Coin>();
			coin.OnCollect();

			int coinValue = coin.CurrencyValue;

			// With the double-coins powerup a coin worth 5 adds 10 to both Coins and CoinsEarned.
			if (Singleton<DoubleCoinsMgr>.Instance.IsPowerupEnabled)
			{
				coinValue *= 2;
			}

			SpinnyCar.Instance.Coins += coinValue;
			SpinnyCar.Instance.CoinsEarned += coinValue;

			Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxCoin, 1f, .5f, false);
		}
	}

	public CarThemer m_carThemer = new CarThemer();

	public CarTheme CurrentTheme
	{
		get
		{
			// Returns null when no theme has the active car's name; SpinnyCar.CurrentCarTheme then
			// uses its default theme.
			return m_carThemer.GetTheme(OG.Datastore.GameDb.activeCar);
		}
	}
}
