/*
 * Pushes the car forward or backward by adding force at the rear and front push points, but only
 * while at least one wheel is on the ground. The push is halved when the car is still moving the
 * other way. Each push also hides the in-game tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Car))]
public class CarControlStopGo : MonoBehaviour
{
	public float m_force;

	int m_direction;

	LTDescr m_gasTween;
	LTDescr m_reverseTween;

	Car m_car;

	public void Reset()
	{
		m_direction = 0;
		m_gasTween = null;
	}

	// Use this for initialization
	public void Start () 
	{
		m_car = GetComponent<Car>();
	}

	void FixedUpdate()
	{
	}

	/// <summary>
	/// Backward reverses both the force and which push point counts as rear, so the same code
	/// serves both directions.
	/// </summary>
	void MoveCar(bool isForward)
	{
		Singleton<SceneMgr>.Instance.FindSceneOfType<IngameScene> ().m_tutorial.SetActive (false);

		WheelJoint2D wheelPower =  isForward ? m_car.WheelJointRear : m_car.WheelJointFront;
		WheelJoint2D wheelByPass =  isForward ? m_car.WheelJointFront : m_car.WheelJointRear;

		bool isWheelPowerGrounded =  isForward ? m_car.IsRearWheelGrounded : m_car.IsFrontWheelGrounded;
		bool isWheelByPassGrounded = isForward ? m_car.IsFrontWheelGrounded : m_car.IsRearWheelGrounded;

		// The force follows the car's local right axis, so a tilted car is pushed along its own
		// body.
		var power = m_car.gameObject.transform.right * (isForward ? m_force : -m_force);

		var rearPosition = isForward ? m_car.m_refPushRear.transform.position : m_car.m_refPushFront.transform.position;
		var frontPosition = isForward ? m_car.m_refPushFront.transform.position : m_car.m_refPushRear.transform.position;

		// With both wheels airborne, no force is applied.
		if (isWheelPowerGrounded || isWheelByPassGrounded)
		{
			if (isForward)
			{
				// Halving the force while the car is moving the other way makes a reversal take
				// longer. For example, a force of 10 becomes 5 at each of the two push points.
				if (GetComponent<Rigidbody2D>().velocity.x < 0)
				{
					power /= 2;
				}
			}

			if (!isForward)
			{
				if (GetComponent<Rigidbody2D>().velocity.x > 0) 
				{
					power /= 2;
				}
			}

			GetComponent<Rigidbody2D>().AddForceAtPosition(power, rearPosition);
			GetComponent<Rigidbody2D>().AddForceAtPosition(power, frontPosition);
		}

	}

}
