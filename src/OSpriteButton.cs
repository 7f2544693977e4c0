/*
 * Gives an OButton feedback through its SpriteRenderer. A press swaps to the down sprite or greys
 * to 0.7; a release restores the normal sprite or the original color. Disabling shows the disabled
 * sprite or the same grey. While disabled, presses and releases are ignored.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class OSpriteButton : OButton {

	public Sprite m_buttonNormalSprite;
	public Sprite m_buttonDownSprite;
	public Sprite m_buttonDisabledSprite;

	public override void Awake () {
		base.Awake();

		// The color and normal sprite are captured before Disable runs, so every restore returns
		// to the look the object started with.
		m_buttonColor = gameObject.GetComponent<SpriteRenderer>().color;
		if(m_buttonNormalSprite == null) {
			m_buttonNormalSprite = gameObject.GetComponent<SpriteRenderer>().sprite;
		}

		// Applies the initial disabled state that the base class holds.
		Disable(isDisabled);
	}

	public override void OnDown () {
		if(isDisabled) { return; }
		base.OnDown();
		if(m_buttonDownSprite != null) {
			gameObject.GetComponent<SpriteRenderer>().sprite = m_buttonDownSprite;
		} else {
			gameObject.GetComponent<SpriteRenderer>().color = new Color(.7f, .7f, .7f);
		}
	}

	public override void OnUp () {
		if(isDisabled) { return; }
		base.OnUp();
		// Branches on the down sprite, as OnDown does, so only what the press changed is reverted.
		if(m_buttonDownSprite != null) {
			gameObject.GetComponent<SpriteRenderer>().sprite = m_buttonNormalSprite;
		} else {
			gameObject.GetComponent<SpriteRenderer>().color = m_buttonColor;
		}
	}

	public override void Disable (bool isDisabled) {
		base.Disable(isDisabled);
		if(isDisabled) {
			if(m_buttonDisabledSprite != null) {
				gameObject.GetComponent<SpriteRenderer>().sprite = m_buttonDisabledSprite;
			} else {
				gameObject.GetComponent<SpriteRenderer>().color = new Color(.7f, .7f, .7f);
			}
		} else {
			// Re-enabling undoes only what disabling changed: the sprite when a disabled sprite
			// exists, otherwise the color.
			if(m_buttonDisabledSprite != null) {
				gameObject.GetComponent<SpriteRenderer>().sprite = m_buttonNormalSprite;
			} else {
				gameObject.GetComponent<SpriteRenderer>().color = m_buttonColor;
			}
		}
	}

}
