using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// O-kit text label: m_text shown by the TextMesh or uGUI Text on its object.
/// </summary>
public class OLabel : MonoBehaviour {

	public string m_text;

	public void UpdateLabel (string text) {
		m_text = text;
		TextMesh textMesh = GetComponent<TextMesh>();
		if (textMesh != null) {
			textMesh.text = text;
			return;
		}
		Text uiText = GetComponent<Text>();
		if (uiText != null) {
			uiText.text = text;
		}
	}
}
