/*
 * A shop bubble that says "NEW!", or "BUY!" when some coin-locked reward that is still locked
 * costs no more than the current coins. It hides itself by zero scale when SpinnyCar has no
 * instance, or when nothing is buyable and the datastore flag disables the bubble. A visible
 * bubble wobbles after m_startDelay and, if m_isRepeat, wobbles again after a further delay.
 */
using UnityEngine;

public class NewBalloon : MonoBehaviour {
	public OLabel m_balloonText;
	
	public float m_startDelay = 2.0f;
	public int m_shakeCount = 2;
	public float m_shakeAngle = 8f;

	public bool m_isRepeat = true;
	public float m_repeatDelay = 3.0f;

	private LTDescr m_tween;

	private void OnEnable() {
		bool canBuy = false;
		m_balloonText.UpdateLabel("NEW!");
		if (SpinnyCar.Instance == null) {
			transform.localScale = Vector3.zero;
			return;
		}
		else {
			foreach (Reward _r in SpinnyCar.Instance.m_rewards) {
				if (_r.m_rewardType == RewardType.LOCK_CURRENCY && _r.RewardValue <= SpinnyCar.Instance.Coins && _r.IsUnlocked == false) {
					canBuy = true;
					m_balloonText.UpdateLabel("BUY!");
					break;
				}
			}
			if (canBuy == false && OG.Datastore.GameDb.disableShopButtonNewBubble) {
				transform.localScale = Vector3.zero;
				return;
			}
		}
		transform.localScale = Vector3.one;
		transform.localEulerAngles = Vector3.zero;
		PlayAnimation();	
	}

	void OnDisable() {
		// m_tween holds either the rotation or the pending delayed call, so cancelling it stops
		// the chain at any point.
		TweenUtil.Cancel(ref m_tween);
	}
	
	public void PlayAnimation() {
		TweenUtil.Cancel(ref m_tween);
		m_tween = LeanTween.rotateZ(gameObject, m_shakeAngle, 0.1f).setEase(LeanTweenType.easeInOutSine);
		// Each ping-pong loop is one 0.1 s leg, so m_shakeCount 2 gives 4 legs, two swings out and
		// back. Every repeat sets m_startDelay again, so cycles are m_repeatDelay plus
		// m_startDelay apart.
		m_tween.setLoopType(LeanTweenType.pingPong).setLoopCount(m_shakeCount * 2).setDelay(m_startDelay);
		m_tween.setOnComplete(RepeatAnimation);
	}
	
	void RepeatAnimation() {
		if (m_isRepeat) {
			m_tween = LeanTween.delayedCall(m_repeatDelay, PlayAnimation);
		}
	}
}
