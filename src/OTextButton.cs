/*
 * An OButton whose feedback is the TextMesh color: grey when pressed or disabled, the original
 * color otherwise. If no label is assigned, it uses a TextMesh on this object.
 */
using UnityEngine;

public class OTextButton : OButton {

	public TextMesh m_textLabel;

	public override void Awake () {
		base.Awake();
		initTextLabel();
		m_buttonColor = m_textLabel.color;
		// Draws the text offset by -1 on z from the transform.
		m_textLabel.offsetZ = -1;
		Disable(isDisabled);
	}

	public override void OnDown () {
		// Unlike OnUp, there is no disabled check here, so a disabled button still greys when
		// pressed.
		base.OnDown();
		m_textLabel.color = new Color(.7f, .7f, .7f);
	}

	public override void OnUp () {
		if(isDisabled) { return; }
		base.OnUp();
		m_textLabel.color = m_buttonColor;
	}

	public override void Disable (bool isDisabled) {
		base.Disable(isDisabled);
		initTextLabel();
		if(isDisabled) {
			m_textLabel.color = new Color(.7f, .7f, .7f);
		} else {
			m_textLabel.color = m_buttonColor;
		}
	}

	private void initTextLabel () {
		if(m_textLabel == null) {
			if(gameObject.GetComponent<TextMesh>() != null) {
				m_textLabel = gameObject.GetComponent<TextMesh>();
			} else {
				Debug.LogWarning("OTextButton :: Assign TextLabel!");
			}
		}
	}

}
