/*
 * A lock overlay on a car entry, which takes its car id from its parent object's name. SetupLock
 * hides it if the car is unlocked or free. Otherwise it shows a score lock or a coin lock with
 * text built from the reward value. Clicking a coin lock tries to buy the car: success plays a
 * sound and hides the overlay, and failure plays the fail sound and shakes the coin HUD. Clicking
 * a score lock always plays the fail sound and shakes the high-score HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockButton : MonoBehaviour {
	public GameObject m_scoreLock;
	public GameObject m_currencyLock;
	public Text m_scoreLockText;
	public Text m_currencyLockText;
	
	/// <summary>
	/// Renaming the parent object changes which reward and unlock state this button looks up.
	/// </summary>
	public string m_carId {
		get {
			return gameObject.transform.parent.name;
		}
	}
	
	/// <summary>
	/// Each read looks up the reward again, with nothing cached.
	/// </summary>
	private int m_lockValue {
		get {
			return SpinnyCar.Instance.GetReward(m_carId).RewardValue;
		}
	}

	private RewardType m_rewardType {
		get {
			return SpinnyCar.Instance.GetReward(m_carId).m_rewardType;
		}
	}
	
	// Use this for initialization
	public void Start () {
		SetupLock();
		UpdateLock();
	}
	
	public void SetupLock() {
		if (SpinnyCar.Instance.IsUnlocked(m_carId)) {
			gameObject.SetActive(false);
			return;
		}
		
		switch (m_rewardType) {
		
		case RewardType.FREE:
			gameObject.SetActive(false);			
			break;
			
		case RewardType.LOCK_SCORE:
			m_scoreLock.SetActive(true);
			m_currencyLock.SetActive(false);
			// For example, a lock value of 500 shows "REACH 500m".
			m_scoreLockText.text = "REACH " + m_lockValue + "m";
			break;
			
		case RewardType.LOCK_CURRENCY:
			m_scoreLock.SetActive(false);
			m_currencyLock.SetActive(true);
			m_currencyLockText.text = m_lockValue + " COINS";
			break;
		}
	}
	
	public void UpdateLock() {
		if (SpinnyCar.Instance.IsUnlocked(m_carId)) {
			gameObject.SetActive(false);
			return;
		}
	}
	
	public void OnLockButtonClicked() {
		if (m_rewardType == RewardType.LOCK_CURRENCY) {
			if (SpinnyCar.Instance.BuyCar(m_carId)) {
				Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxBuySuccess, false);
				gameObject.SetActive(false);
			} else {
				Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxBuyFailed, false);
				SpinnyCar.Instance.m_coinHudShakeCurrency.DoAnimation();
			}
		} else if (m_rewardType == RewardType.LOCK_SCORE) {
			Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxBuyFailed, false);
			SpinnyCar.Instance.m_highscoreHudShakeCurrency.DoAnimation();
		}
	}
}
