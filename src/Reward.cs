/*
 * An unlock rule for one reward: free, locked behind a score, or locked behind a coin price, tied
 * to a level id. The constructor puts the value in m_price or m_scoreToBeat by type and leaves the
 * other at 0; FREE stores neither. RewardValue reads the value back the same way.
 */
using UnityEngine;

[System.Serializable]
public class Reward {
	public string m_rewardId;
	public int m_scoreToBeat;
	public int m_price;
	public RewardType m_rewardType;
	public string m_levelId = "LEVEL_ORIGINAL";
	
	public Reward() {
		m_rewardId = "REWARD_NULL";
		m_rewardType = RewardType.FREE;
		m_scoreToBeat = 0;
		m_price = 0;
	}
	
	public Reward(string rewardId, RewardType rewardType, int rewardValue = 0, string levelId = "LEVEL_ORIGINAL") {
		m_rewardId = rewardId;
		m_rewardType = rewardType;
		m_levelId = levelId;
		
		m_scoreToBeat = 0;
		m_price = 0;
		
		switch (rewardType) {
		case RewardType.LOCK_CURRENCY:
			m_price = rewardValue;
			break;
		case RewardType.LOCK_SCORE:
			m_scoreToBeat = rewardValue;
			break;
		}
	}
	
	public bool IsUnlocked {
		get {
			// The id must equal a space-separated token exactly, so a longer id that shares a
			// prefix does not count.
			string[] unlockedIds = OG.Datastore.GameDb.unlockedRewards.Split(new char[]{' '});
			
			foreach (string unlockedId in unlockedIds) {
				if (unlockedId == m_rewardId) {
					return true;
				}
			}

			return false;
		}
	}

	public int RewardValue {
		get {
			switch (m_rewardType) {
			case RewardType.FREE:
			default:
				return 0;
			case RewardType.LOCK_SCORE:
				return m_scoreToBeat;
			case RewardType.LOCK_CURRENCY:
				return m_price;
			}
		}
	}
}
