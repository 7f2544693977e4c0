using UnityEngine;

/// <summary>
/// O-kit game manager: the current game scene, its popups and notifications, the input switch and
/// the shared button sound.
/// </summary>
public class OGameMgr : Singleton<OGameMgr> {

	public AudioClip BUTTON_CLICK_SFX;
	/// <summary>
	/// Orthographic size of the game camera (half the visible height in world units).
	/// </summary>
	public float CAMERA_SIZE = 7.5f;

	/// <summary>
	/// Set by OGEngineDmz.DisableAllGameTouches: OInputMgr reports no touches from then on.
	/// </summary>
	public bool m_ignoreInputThisFrame;
	/// <summary>
	/// Set by OGEngineDmz.EnableAllGameTouches: touches stay ignored for the rest of this frame and
	/// come back the next one.
	/// </summary>
	public bool m_enableInputNextFrame;

	private OGameScene m_currentGameScene;

	void LateUpdate () {
		if (m_enableInputNextFrame) {
			m_enableInputNextFrame = false;
			m_ignoreInputThisFrame = false;
		}
	}

	public OGameScene GetCurrentGameScene () {
		if (m_currentGameScene == null) {
			m_currentGameScene = FindObjectOfType<OGameScene>();
		}
		return m_currentGameScene;
	}

	/// <summary>
	/// Shows the popup of that name among the current game scene's children and tells it.
	/// </summary>
	public void ShowPopup (string sceneName) {
		OGameScene gameScene = GetCurrentGameScene();
		if (gameScene != null) {
			foreach (OPopupScene popup in gameScene.GetComponentsInChildren<OPopupScene>(true)) {
				if (popup.gameObject.name == sceneName) {
					popup.gameObject.SetActive(true);
					popup.OnShowPopup();
					return;
				}
			}
		}
		Debug.LogWarning("OGameMgr :: No popup named " + sceneName);
	}

	/// <summary>
	/// Hides every notification screen of the current game scene.
	/// </summary>
	public void HideNotif () {
		OGameScene gameScene = GetCurrentGameScene();
		if (gameScene == null) {
			return;
		}
		foreach (ONotifScene notif in gameScene.GetComponentsInChildren<ONotifScene>()) {
			notif.gameObject.SetActive(false);
		}
	}
}
