using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades its object's CanvasGroup, or else its SpriteRenderer or uGUI Graphic, to alphaTarget.
/// ResetAnimation sets alphaInitial.
/// </summary>
public class OAlphaAnimation : OAnimation {

	public float alphaInitial = 1f;
	public float alphaTarget;

	private LTDescr m_tween;

	public override void ResetAnimation () {
		TweenUtil.Cancel(ref m_tween);
		SetAlpha(alphaInitial);
	}

	/// <summary>
	/// Fades from the current alpha. A fade already running on this object, from this or another
	/// OAlphaAnimation, is cancelled first, so the newest fade wins.
	/// </summary>
	public override void DoAnimation () {
		foreach (OAlphaAnimation alphaAnimation in GetComponents<OAlphaAnimation>()) {
			TweenUtil.Cancel(ref alphaAnimation.m_tween);
		}
		m_tween = ApplyBaseSettings(LeanTween.value(gameObject, (float alpha) => { SetAlpha(alpha); }, GetAlpha(), alphaTarget, animationDuration));
	}

	private float GetAlpha () {
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		if (canvasGroup != null) {
			return canvasGroup.alpha;
		}
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null) {
			return spriteRenderer.color.a;
		}
		Graphic graphic = GetComponent<Graphic>();
		if (graphic != null) {
			return graphic.color.a;
		}
		return alphaInitial;
	}

	private void SetAlpha (float alpha) {
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		if (canvasGroup != null) {
			canvasGroup.alpha = alpha;
			return;
		}
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null) {
			Color color = spriteRenderer.color;
			color.a = alpha;
			spriteRenderer.color = color;
			return;
		}
		Graphic graphic = GetComponent<Graphic>();
		if (graphic != null) {
			Color color = graphic.color;
			color.a = alpha;
			graphic.color = color;
		}
	}
}
