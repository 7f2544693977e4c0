using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class CenterOfGravity2D : MonoBehaviour
{
	public Vector3 m_localCenterOfMass = Vector3.zero;

	// Use this for initialization
	void Start () {
		// Applied once. The component then removes itself, since nothing reads it afterwards.
		gameObject.GetComponent<Rigidbody2D>().centerOfMass = m_localCenterOfMass;

		// Don't need this any more
		Destroy(this);
	}
}
