using UnityEngine;

/// <summary>
/// O-kit button pressed through its Collider2D: OnDown when a touch goes down on it, OnUp when
/// that touch is released. A release over the button is reported to its ONotifScene.
/// </summary>
public class OButton : MonoBehaviour {

	public string m_buttonId;
	public bool isDisabled;

	/// <summary>
	/// The button's normal tint, captured by the subclasses in Awake.
	/// </summary>
	protected Color m_buttonColor = Color.white;

	private bool m_isPressed;

	public virtual void Awake () {
	}

	protected void Update () {
		OInputMgr input = Singleton<OInputMgr>.Instance;
		if (!m_isPressed) {
			if (!isDisabled && input.isTouchDown() && input.isSpriteTouch(gameObject)) {
				m_isPressed = true;
				OnDown();
			}
		} else if (input.isTouchUp()) {
			m_isPressed = false;
			bool isOverButton = input.isSpriteTouch(gameObject);
			OnUp();
			if (isOverButton && !isDisabled) {
				ONotifScene scene = GetComponentInParent<ONotifScene>();
				if (scene != null) {
					scene.OnButtonUp(this);
				}
			}
		}
	}

	public virtual void OnDown () {
	}

	public virtual void OnUp () {
	}

	public virtual void Disable (bool isDisabled) {
		this.isDisabled = isDisabled;
	}
}
