/*
 * Pushes its wheel along the car's facing direction on forward and backward commands, but only
 * while grounded. Force that opposes the wheel's current horizontal motion is scaled by
 * m_brakeThrustForceMultiplier.
 */
using UnityEngine;

[RequireComponent(typeof(Wheel))]
public class WheelThruster : BaseCarMovementListener
{
	public float m_thrustForce = 235f;

	public float m_brakeThrustForceMultiplier = 0.5f;

	public Wheel MyWheel { get; private set; }
	public BaseCar MyParentCar { get; private set; }

	public virtual void Awake()
	{
		MyWheel = GetComponent<Wheel>();
		MyParentCar = GetComponentInParent<BaseCar>();
	}

	public override void OnMoveForward()
	{
		Move(true);
	}

	public override void OnMoveBackward()
	{
		Move(false);
	}

	public override void OnStop()
	{
	}

	void Move(bool isForward)
	{
		if (MyWheel.IsGrounded)
		{
			// Uses the car's transform.right, so thrust follows the car's tilt.
			Vector3 thrustVector = MyParentCar.transform.right * (isForward ? m_thrustForce : -m_thrustForce);
			MyWheel.MyRigidbody2D.AddForce(IsBraking(isForward) ? thrustVector * m_brakeThrustForceMultiplier : thrustVector);
		}
	}

	bool IsBraking(bool isForward)
	{
		// Braking means the thrust opposes the wheel's x velocity, e.g. forward at velocity.x -2
		// applies 235 * 0.5 = 117.5.
		return ((isForward && MyWheel.MyRigidbody2D.velocity.x < 0f) || (!isForward && MyWheel.MyRigidbody2D.velocity.x > 0f));
	}
}
