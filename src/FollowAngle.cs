/*
 * Copies the reference's world rotation in LateUpdate, after other Updates have turned it.
 */
using UnityEngine;

public class FollowAngle : MonoBehaviour {
	public Transform m_reference;
	
	void LateUpdate() {
		gameObject.transform.eulerAngles = m_reference.eulerAngles;
	}
}
