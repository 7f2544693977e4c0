/*
 * Keeps this object at the target's world position plus m_offset, updated in LateUpdate after the
 * target moves.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour {

	public GameObject m_followObject;
	public Vector3 m_offset;
	
	void LateUpdate() {
		gameObject.transform.position = m_followObject.transform.position + m_offset;
	}
}
