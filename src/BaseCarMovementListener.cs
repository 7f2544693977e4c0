/*
 * Empty hooks that BaseCar calls each physics step; subclasses override only the commands they
 * react to.
 */
using UnityEngine;

public class BaseCarMovementListener : MonoBehaviour
{
	public virtual void OnMoveForward()
	{

	}

	public virtual void OnMoveBackward()
	{

	}

	public virtual void OnStop()
	{

	}
}
