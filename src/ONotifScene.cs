using UnityEngine;

/// <summary>
/// A notification screen inside the game scene. Its OButtons report their releases here.
/// </summary>
public class ONotifScene : MonoBehaviour {

	/// <summary>
	/// Called when one of its buttons is released over the button.
	/// </summary>
	public virtual void OnButtonUp (OButton button) {
	}
}
