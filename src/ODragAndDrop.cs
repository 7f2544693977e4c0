using UnityEngine;

/// <summary>
/// Drags this object with the touch. The usual path is IDLE, DRAGSTARTING, DRAGSTART, DRAGIDLE,
/// DRAGRELEASED, then IDLE again. Listeners are notified on every change.
/// </summary>
[RequireComponent(typeof(PolygonCollider2D))]
public class ODragAndDrop : OStateMachine<ODragAndDrop.State>  {

	/* STATE */
	public enum State {
		IDLE,
		DRAGSTARTING,
		DRAGSTART,
		DRAGIDLE,
		DRAGMOVING,
		DRAGRELEASED,
		LOCKED
	}

	PolygonCollider2D _polygonCollider;	
	/// <summary>
	/// A touch must land within 3 world units of the object's position for a drag to begin.
	/// </summary>
	int _instanceDistanceThreshold = 3;

	// Only 1 instance can be interacted/held at one time
	public static bool OneItemOnly = true;
	public static ODragAndDrop HeldObject { get; set; }

	Vector2 _previousInputPosition;
	/// <summary>
	/// These fields are shared by all instances. The first Update each frame samples the touch, and
	/// LateUpdate clears the flag, so every instance sees one value per frame.
	/// </summary>
	static bool  _isTouchDown;
	static bool _hasTouchedDown;

	// Use this for initialization
	void  Start () {
		_polygonCollider = GetComponent<PolygonCollider2D>();
	}

	protected override OStateMachineTransitionListener<State>[] InitializeListeners() {
		return GetComponents<ODragAndDropListener>();
	}

	// Update is called once per frame
	void  Update () {
		if (!_hasTouchedDown) {
			_isTouchDown = Singleton<OInputMgr>.Instance.isTouchDown();
		}
        _hasTouchedDown = true;
	}

	void LateUpdate() {
		// While paused, no state advances and the flag is not cleared, so the touch is not
		// re-sampled.
		if(Time.timeScale == 0f) { return; }
		_hasTouchedDown = false;

		if (m_currentState == State.IDLE) {
			// The collider stays off while idle and is enabled only after a touch within range.
			_polygonCollider.enabled = false;
			if (_isTouchDown) {
				float distanceFromTouch = Vector2.Distance(Singleton<OInputMgr>.Instance.getTouchDownPos(), this.gameObject.transform.position);
				if (distanceFromTouch < _instanceDistanceThreshold) {	// starting idle
					ChangeState(State.DRAGSTARTING);
                    _polygonCollider.enabled = true;
				}
			}
		}
		
		if (m_currentState == State.DRAGSTARTING) {
			// With OneItemOnly, only one object may be held at a time. Any other candidate falls back
			// to IDLE.
			if ((!OneItemOnly || HeldObject == null) && Singleton<OInputMgr>.Instance.isTouch() && Singleton<OInputMgr>.Instance.isSpriteTouch(this.gameObject)) {
				HeldObject = this;
                ChangeState(State.DRAGSTART);
			} else {	// Instance is already held, cancel dragging
				ChangeState(State.IDLE);
			}
		}

		if (m_currentState == State.DRAGSTART) {        // Gate State to prevent drag start on the same frame as release
			ChangeState(Singleton<OInputMgr>.Instance.isTouch() && Singleton<OInputMgr>.Instance.isSpriteTouch(this.gameObject) ? State.DRAGIDLE : State.DRAGRELEASED);
		}

        if (m_currentState == State.DRAGIDLE || m_currentState == State.DRAGMOVING) {
			// The object follows the touch every frame, with z forced to 0.
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Singleton<OInputMgr>.Instance.getTouchScreenPos().x, Singleton<OInputMgr>.Instance.getTouchScreenPos().y, 0));
			transform.position = new Vector3(pos.x, pos.y, 0);
            if (Singleton<OInputMgr>.Instance.isTouchUp()) {
                ChangeState(State.DRAGRELEASED);
            }
		}

		if (m_currentState == State.DRAGRELEASED) {
			ChangeState(State.IDLE);
            // HeldObject is cleared after the change to IDLE, so IDLE listeners still see this
            // object as held.
            HeldObject = null;
		}
	}

}
