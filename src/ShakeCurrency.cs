/*
 * Shakes the object sideways. A tween drives Shake from 1 to 0 over half a second, and each call
 * flips the direction, so the offset alternates sides while shrinking back to the start x.
 */
using UnityEngine;

public class ShakeCurrency : MonoBehaviour
{
	LTDescr m_shakeTween;

	float m_startX;

	int m_direction = 1;

	void Start()
	{
		m_startX = gameObject.transform.localPosition.x;
	}

	void Shake(float val, object obj)
	{
		Vector3 newLocalPos = gameObject.transform.localPosition;

		// Example: val 0.6 places the object 0.198 left or right of its start x.
		newLocalPos.x = m_startX + val * 0.33f * m_direction;

		m_direction *= -1;

		gameObject.transform.localPosition = newLocalPos;
	}

	public void PlayAnimation()
	{
		// Cancels a running shake first so restarting does not stack two tweens.
		TweenUtil.Cancel(ref m_shakeTween);

		m_shakeTween = LeanTween.value(gameObject, Shake, 1f, 0f, 0.5f);
	}
}
