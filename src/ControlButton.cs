/*
 * Tints a left or right control button grey while its direction is held, but only in the scene
 * named "SpinnyIngame". The right direction is tested first, so while it holds, a Left button
 * stays white even if left is also pressed.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ControlButton : MonoBehaviour {
	public enum Type {
		Left,
		Right
	}
	public Type m_button;
	
	public void Reset () {

	}
	
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		SpriteRenderer _renderer = GetComponent<SpriteRenderer>();
		if (Singleton<OGameMgr>.Instance.GetCurrentGameScene().name != "SpinnyIngame") {
			return;
		}
		// && binds tighter than ||, so the arrow key alone is enough. A touch must be in the lower
		// third of the screen (screen y counts up from the bottom) and right of center. A touch
		// exactly at center x counts as left.
		if (Input.GetKey(KeyCode.RightArrow) || 
		    Singleton<OInputMgr>.Instance.isTouch() && 
		    Singleton<OInputMgr>.Instance.getTouchScreenPos().y < Screen.height*0.33f &&
		    Singleton<OInputMgr>.Instance.getTouchScreenPos().x > Screen.width * 0.5f) {
			if (m_button == Type.Right) {
				_renderer.color = new Color(0.5f,0.5f,0.5f);
			} else {
				_renderer.color = new Color(1f,1f,1f);
			}
		} else {
			if (Input.GetKey(KeyCode.LeftArrow) ||
			    Singleton<OInputMgr>.Instance.isTouch() && 
			    Singleton<OInputMgr>.Instance.getTouchScreenPos().y < Screen.height*0.33f && 
			    Singleton<OInputMgr>.Instance.getTouchScreenPos().x <= Screen.width * 0.5f) {
				if (m_button == Type.Left) {
					_renderer.color = new Color(0.5f,0.5f,0.5f);
				} else {
					_renderer.color = new Color(1f,1f,1f);
				}
			} else{
				_renderer.color = new Color(1f,1f,1f);
			}
		}
	}
}
