/*
 * Scrolls two tiles for a parallax effect. Each frame a tile's local x is its base x minus the
 * follow object's x divided by depth, so depth 2 moves tiles at half the follower's speed. When a
 * tile's local x drops below minPosition, its base x jumps ahead by twice defaultPosition so it
 * leapfrogs the other tile. Start saves the scene positions as defaults, and Reset restores them.
 */
using UnityEngine;

public class Parallaxer: MonoBehaviour {
	public Transform m_followObject;
	public GameObject m_parallaxObject1;
	public GameObject m_parallaxObject2;
	public float depth;
	public float initialPosition;
	public float initialPosition2;

	public float initialDefaultPosition1;
	public float initialDefaultPosition2;

	public float defaultPosition;
	
	public float minPosition = -15f;
	public float addPosition = 20f;

	public void Reset() {
		initialPosition = initialDefaultPosition1;
		initialPosition2 = initialDefaultPosition2;
		m_parallaxObject1.transform.localPosition = new Vector3(initialPosition, m_parallaxObject1.transform.localPosition.y, m_parallaxObject1.transform.localPosition.z);
		m_parallaxObject2.transform.localPosition = new Vector3(initialPosition2, m_parallaxObject2.transform.localPosition.y, m_parallaxObject2.transform.localPosition.z);
	}

	void Start() {
		initialPosition = m_parallaxObject1.transform.localPosition.x;
		initialPosition2 = m_parallaxObject2.transform.localPosition.x;

		initialDefaultPosition1 = initialPosition;
		initialDefaultPosition2 = initialPosition2;
		
		// The wrap distance is twice the second tile's starting x, so a start of 10 moves a
		// wrapping tile 20 ahead.
		defaultPosition = initialPosition2;
		Reset();
	}
	
	void Update() {
		float position1 = initialPosition - m_followObject.transform.position.x / depth;
		float position2 = initialPosition2 - m_followObject.transform.position.x / depth;
		
		// This reads the position written last frame, so a tile can sit past minPosition for one
		// frame before it wraps.
		if (m_parallaxObject1.transform.localPosition.x < minPosition) {
			initialPosition += (defaultPosition * 2f);
			position1 = initialPosition - m_followObject.transform.position.x / depth;
		}
		m_parallaxObject1.transform.localPosition = new Vector3(position1, m_parallaxObject1.transform.localPosition.y, m_parallaxObject1.transform.localPosition.z);
		
		if (m_parallaxObject2.transform.localPosition.x < minPosition) {
			initialPosition2 += (defaultPosition * 2f);
			position2 = initialPosition2 - m_followObject.transform.position.x / depth;
		}
		m_parallaxObject2.transform.localPosition = new Vector3(position2, m_parallaxObject2.transform.localPosition.y, m_parallaxObject2.transform.localPosition.z);
	}
}
