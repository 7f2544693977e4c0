/*
 * A block that stays fixed until Drop makes its body non-kinematic so physics takes over. Reset
 * moves it back to its parent's origin, clears its rotation and motion, and freezes it again.
 */
using UnityEngine;

public class FallingBlock : MonoBehaviour {
	public Rigidbody2D MyRigidbody2D {
		get;
		private set;
	}
	
	// Use this for initialization
	void Start () {
		MyRigidbody2D = GetComponent<Rigidbody2D>();
	}
	
	public void Reset() {
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localEulerAngles = Vector3.zero;
		MyRigidbody2D.isKinematic = true;
		MyRigidbody2D.velocity = Vector2.zero;
		MyRigidbody2D.angularVelocity = 0f;
	}
	
	public void Drop() {
		MyRigidbody2D.isKinematic = false;
	}
}
