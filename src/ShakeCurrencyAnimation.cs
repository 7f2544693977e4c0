/*
 * Rocks the object between +m_shakeAngle and -m_shakeAngle with a ping-pong tween, and returns it
 * to zero rotation when the tween finishes or the object is enabled or disabled.
 */
using UnityEngine;

public class ShakeCurrencyAnimation : MonoBehaviour
{
	public float m_shakeAngle = 10f;
	public float m_shakeTime = 1f;
	public int m_shakeCount = 3;

	LTDescr m_tween;

	public void OnEnable()
	{
		Reset();
	}

	public void OnDisable()
	{
		Reset();
	}

	public void DoAnimation()
	{
		Reset();

		gameObject.transform.localEulerAngles = new Vector3(0f, 0f, m_shakeAngle);

		// With the defaults each leg lasts 1/(3*2) ≈ 0.167 s and runs 6 times, so the whole shake
		// takes m_shakeTime.
		m_tween = LeanTween.rotateLocal(gameObject, new Vector3(0f, 0f, -m_shakeAngle), m_shakeTime / (m_shakeCount * 2)).setLoopPingPong().setLoopCount(m_shakeCount * 2).setOnComplete(Reset);
	}

	void Reset()
	{
		TweenUtil.Cancel(ref m_tween);
		gameObject.transform.localEulerAngles = Vector3.zero;
	}
}
