/*
 * Turns the sprite button into a toggle. Each press flips m_isToggled and sets the look to match,
 * and a release does nothing, so the look stays until the next press.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class OSpriteToggleButton : OSpriteButton {

	public bool m_isToggled;

	public override void OnDown () {
		if(isDisabled) { return; }
		// base.OnDown applies the pressed look, and the Toggle call right after it replaces that
		// look.
		base.OnDown();
		m_isToggled = !m_isToggled;
		Toggle(m_isToggled);
	}

	public override void OnUp () {
		// do nothing
	}

	public void Toggle(bool isToggled) {
		// Toggled on shows the normal sprite or color; toggled off shows the down sprite or grey.
		if(isToggled) {
			if(m_buttonDownSprite != null) {
				gameObject.GetComponent<SpriteRenderer>().sprite = m_buttonNormalSprite;
			} else {
				gameObject.GetComponent<SpriteRenderer>().color = m_buttonColor;
			}
		} else {
			if(m_buttonDownSprite != null) {
				gameObject.GetComponent<SpriteRenderer>().sprite = m_buttonDownSprite;
			} else {
				gameObject.GetComponent<SpriteRenderer>().color = new Color(.7f, .7f, .7f);
			}
		}
		m_isToggled = isToggled;
	}

}
