using UnityEngine;

/// <summary>
/// A popup inside the game scene, shown by name through OGameMgr.ShowPopup.
/// </summary>
public class OPopupScene : MonoBehaviour {

	/// <summary>
	/// Called right after the popup is shown.
	/// </summary>
	public virtual void OnShowPopup () {
	}
}
