/*
 * On forward commands, pushes the parent car straight up at this object's position, so the
 * off-centre force also turns the car; other commands do nothing.
 */
using UnityEngine;

public class SpaceThruster : BaseCarMovementListener
{
	public float m_thrustForce = 235f;

	public BaseCar MyParentCar { get; private set; }

	public virtual void Awake()
	{
		MyParentCar = GetComponentInParent<BaseCar>();
	}

	public override void OnMoveForward()
	{
		MyParentCar.MyRigidbody2D.AddForceAtPosition(Vector2.up * m_thrustForce, transform.position);
	}

	public override void OnMoveBackward()
	{
	}

	public override void OnStop()
	{

	}
}
