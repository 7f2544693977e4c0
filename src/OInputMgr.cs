using UnityEngine;

/// <summary>
/// The one pointer (a touch, or mouse button 0) in screen and world space. While OGameMgr ignores
/// input, no touch is reported.
/// </summary>
public class OInputMgr : Singleton<OInputMgr> {

	private Vector3 m_touchDownScreenPos;

	void Update () {
		RecordTouchDown();
	}

	public bool isTouch () {
		return !IsInputIgnored() && Input.GetMouseButton(0);
	}

	public bool isTouchDown () {
		return !IsInputIgnored() && Input.GetMouseButtonDown(0);
	}

	public bool isTouchUp () {
		return !IsInputIgnored() && Input.GetMouseButtonUp(0);
	}

	/// <summary>
	/// True when the pointer is over the object's Collider2D; false without one.
	/// </summary>
	public bool isSpriteTouch (GameObject sprite) {
		if (IsInputIgnored() || sprite == null) {
			return false;
		}
		Collider2D spriteCollider = sprite.GetComponent<Collider2D>();
		return spriteCollider != null && spriteCollider.OverlapPoint(getTouchPos());
	}

	/// <summary>
	/// Pointer position in pixels, from the bottom left of the screen.
	/// </summary>
	public Vector3 getTouchScreenPos () {
		return Input.mousePosition;
	}

	/// <summary>
	/// Pointer position in the world, through the main camera.
	/// </summary>
	public Vector3 getTouchPos () {
		return ScreenToWorld(Input.mousePosition);
	}

	/// <summary>
	/// World position where the latest touch went down.
	/// </summary>
	public Vector3 getTouchDownPos () {
		RecordTouchDown();
		return ScreenToWorld(m_touchDownScreenPos);
	}

	private void RecordTouchDown () {
		if (Input.GetMouseButtonDown(0)) {
			m_touchDownScreenPos = Input.mousePosition;
		}
	}

	private bool IsInputIgnored () {
		return Singleton<OGameMgr>.Instance.m_ignoreInputThisFrame;
	}

	private Vector3 ScreenToWorld (Vector3 screenPos) {
		Camera camera = Camera.main;
		if (camera == null) {
			return screenPos;
		}
		return camera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 0f));
	}
}
