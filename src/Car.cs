/*
 * Holds the car's tuning values and references, and exposes grounded-state and alive-state helpers
 * read by other components. On Start it finds its two wheel joints by the names of their connected
 * bodies. Touching a coin trigger collects the coin and credits its value.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Rigidbody2D))]
public class Car : MonoBehaviour
{
	public string m_carName;

	public float m_spinTorque;	
	public float m_spinDamping;	

	public Wheel m_wheelFront;
	public Wheel m_wheelRear;

	public GameObject m_refRight;
	public GameObject m_refPushRear;
	public GameObject m_refPushFront;

	public Box m_box;

	public bool m_dontSpawnEgg;

	WheelJoint2D m_wheelJointFront;
	public WheelJoint2D WheelJointFront
	{
		get { return m_wheelJointFront; }
	}

	WheelJoint2D m_wheelJointRear;
	public WheelJoint2D WheelJointRear
	{
		get { return m_wheelJointRear; }
	}

	public bool IsAlive
	{
		get { return m_box.IsAlive;	}
	}

	public bool IsFrontWheelGrounded
	{
		get { return m_wheelFront.IsGrounded; }
	}

	public bool IsRearWheelGrounded
	{
		get { return m_wheelRear.IsGrounded; }
	}

	public bool IsBothWheelsGrounded
	{
		get { return m_wheelFront.IsGrounded && m_wheelRear.IsGrounded; }
	}

	public bool IsAnyWheelGrounded
	{
		get { return m_wheelFront.IsGrounded || m_wheelRear.IsGrounded; }
	}

	public void Reset()
	{
	}

	// Use this for initialization
	public void Start () 
	{
		// A joint is classified only by its connected body's name being exactly "wheel-front" or
		// "wheel-rear"; other joints are ignored and leave the field null.
		foreach (var joint in GetComponents<WheelJoint2D>())
		{
			if (joint.connectedBody.name == "wheel-front")
			{
				m_wheelJointFront = joint;
			}
			else if (joint.connectedBody.name == "wheel-rear")
			{
				m_wheelJointRear = joint;
			}
		}

		Reset();
	}

	/// <summary>
	/// Adds each coin's value to both the running coin total and the coins earned this run.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "spinnycar-coin") {
			var coin = col.gameObject.GetComponent<Coin>();
			coin.OnCollect();

			SpinnyCar.Instance.Coins += coin.CurrencyValue;
			SpinnyCar.Instance.CoinsEarned += coin.CurrencyValue;

			Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxCoin, 1f, 0.5f, false);
		}
	}
}
