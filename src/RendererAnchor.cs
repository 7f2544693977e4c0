/*
 * Snaps this object to an edge or the center of another object's renderer bounds, plus m_offset.
 * ExecuteInEditMode makes this run in the editor as well as in play. Each axis is set on its own,
 * NOCHANGE leaves that axis alone, and z is never changed. Bounds are in world space, so LEFT with
 * a min x of -3 and an offset of 0.5 gives x = -2.5.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RendererAnchor : MonoBehaviour {
	public enum AnchorTypeX {
		NOCHANGE,
		LEFT,
		CENTER,
		RIGHT
	}
	public enum AnchorTypeY {
		NOCHANGE,
		TOP,
		CENTER,
		BOTTOM
	}
	public GameObject m_refObj;
	public Vector3 m_offset;

	public AnchorTypeX m_anchorX = AnchorTypeX.NOCHANGE;
	public AnchorTypeY m_anchorY = AnchorTypeY.NOCHANGE;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!m_refObj) {
			return;
		}
		Vector3 pos = gameObject.transform.position;
		// m_refObj needs a Renderer component for this lookup.
		Bounds bounds = m_refObj.GetComponent<Renderer>().bounds;
		switch (m_anchorX) {
		case AnchorTypeX.LEFT: {
			pos.x = bounds.min.x + m_offset.x;
			break;
		}
		case AnchorTypeX.RIGHT: {
			pos.x = bounds.max.x + m_offset.x;
			break;
		}
		case AnchorTypeX.CENTER: {
			pos.x = bounds.center.x + m_offset.x;
			break;
		}
		default: break;
		}
		switch (m_anchorY) {
		case AnchorTypeY.TOP: {
			pos.y = bounds.max.y + m_offset.y;
			break;
		}
		case AnchorTypeY.BOTTOM: {
			pos.y = bounds.min.y + m_offset.y;
			break;
		}
		case AnchorTypeY.CENTER: {
			pos.y = bounds.center.y + m_offset.y;
			break;
		}
		default: break;
		}
		gameObject.transform.position = pos;
	}
}
