using UnityEngine;

/// <summary>
/// OnShowPopup is overridden to do nothing and does not call the base.
/// </summary>
public class LevelSelectPopup : OPopupScene {
	public override void OnShowPopup () {

	}
}
