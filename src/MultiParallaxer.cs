using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scrolls a row of evenly spaced objects, each m_offsetX apart, and wraps them so they stay near
/// the follow object.
/// </summary>
public class MultiParallaxer : MonoBehaviour {
	public Transform m_followObject;
	
	public float m_startX;
	public float m_offsetX;
	public float m_depth;
	
	public List<GameObject> m_parallaxObjects = new List<GameObject>();
	
	/// <summary>
	/// Without an assigned target, the parent BackgroundMgr provides it, so one must exist up the
	/// hierarchy.
	/// </summary>
	void Start() {
		if (m_followObject == null) {
			m_followObject = GetComponentInParent<BackgroundMgr>().m_parallaxFollowObject;
		}
	}
	
	/// <summary>
	/// Larger depth scrolls more slowly. A depth of 0 skips the division and makes the row move at
	/// the follow speed.
	/// </summary>
	float GetParallaxX() {
		if (m_depth == 0) {
			return m_followObject.transform.position.x;
		}
		return m_followObject.transform.position.x / m_depth;
	}
	
	/// <summary>
	/// The wrap window is the row's total width, centred on the follow object. With 4 objects 10
	/// apart it spans -20 to 20, and objects jump by 40.
	/// </summary>
	public void Reset() {
		float minX = m_parallaxObjects.Count * m_offsetX * -0.5f;
		float maxX = m_parallaxObjects.Count * m_offsetX * 0.5f;
		
		for (int i = 0; i < m_parallaxObjects.Count; ++i) {
			Vector3 position = m_parallaxObjects[i].transform.localPosition;
			
			position.x = m_startX + m_offsetX * i - GetParallaxX();
			
			m_parallaxObjects[i].transform.localPosition = position;
			
			// The while loops handle jumps of more than one row width in a single frame. An
			// m_offsetX of 0 or less leaves no window, so such a row is placed but not wrapped.
			while (m_offsetX > 0 && m_parallaxObjects[i].transform.position.x - m_followObject.transform.position.x < minX) {
				Vector3 tmpPosition = m_parallaxObjects[i].transform.position;
				tmpPosition.x += m_offsetX * m_parallaxObjects.Count;
				m_parallaxObjects[i].transform.position = tmpPosition;
			}
			
			while (m_offsetX > 0 && m_parallaxObjects[i].transform.position.x - m_followObject.transform.position.x > maxX) {
				Vector3 tmpPosition = m_parallaxObjects[i].transform.position;
				tmpPosition.x -= m_offsetX * m_parallaxObjects.Count;
				m_parallaxObjects[i].transform.position = tmpPosition;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		Reset();
	}
}
