/*
 * Results screen after a run. On show it logs and stores coins and score, then reveals three
 * panels 0.1 s apart. It checks the score against the next reward milestone and records every
 * score-locked reward reached. It plays a prize or normal sound, then calls the game-over hook at
 * 0.67 s. Retry and Home hide the screen behind a fade and use timed steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultsScene : BaseScene
{
    #region References
    public GameObject m_challenge;
    public GameObject m_reward;
    public GameObject m_carUnlockGlowImage;
    /// <summary>
    /// Indices 0 to 2 are used directly, so at least three panels are needed.
    /// </summary>
    public GameObject[] m_panels;
    public Text m_nextMilestoneText;
    #endregion

    #region Protected Methods
    override protected void OnViewDisable()
    {
        base.OnViewDisable();
    }

    override protected void OnViewEnable()
    {
		Singleton<SceneMgr>.Instance.ShowOverlayScene<CurrencyOverlay>(false);
		OG.EngineDmz.OGAnalytics_OnCoinEarned (SpinnyCar.Instance.CoinsEarned, "InGame");

        OG.Datastore.GameDb.lastCoinsEarned = SpinnyCar.Instance.CoinsEarned;
        OG.Datastore.GameDb.SetScore(SpinnyCar.Instance.Score);
        
        // All panels are hidden first, then panel 0 appears at once, 1 at 0.1 s and 2 at 0.2 s.
        for (int i = 0; i < m_panels.Length; i++)
        {
            m_panels[i].SetActive(false);
        }
        
        m_panels[0].SetActive(true);
        
        LeanTween.delayedCall(0.1f, (obj1) => { 
            m_panels[1].SetActive(true);
        });
        LeanTween.delayedCall(0.2f, (obj1) => { 
            m_panels[2].SetActive(true);
        });
        
        // Check for Reward Unlock
        var reward = SpinnyCar.Instance.NextReward;
        bool rewardUnlocked = false;
        
        if (reward != null)
        {
            m_carUnlockGlowImage.SetActive(true);
            // Score 120 against milestone 100 shows the reward panel and hides the challenge; 90
            // does the reverse.
            rewardUnlocked = SpinnyCar.Instance.Score >= reward.m_scoreToBeat;
            
            m_challenge.SetActive(!rewardUnlocked);
            m_reward.SetActive(rewardUnlocked);

            m_nextMilestoneText.text = SpinnyCar.Instance.NextReward.m_scoreToBeat+"m to unlock next";
            
            foreach (Reward r in SpinnyCar.Instance.m_rewards)
            {
                // Every locked score reward with threshold at or below the score is recorded: with
                // thresholds 50, 100 and 200 and score 120, both 50 and 100 qualify.
                if(r.IsUnlocked == false && r.m_rewardType == RewardType.LOCK_SCORE && r.m_scoreToBeat <= SpinnyCar.Instance.Score)
                {
					OG.EngineDmz.OGAnalytics_Result_AfterRewardedCharacter(r.m_rewardId);

                    OG.Datastore.GameDb.totalCharactersRewarded += 1;
                    // Stores the reward's position in m_rewards, not its id; if ids repeat, the
                    // last match wins.
                    int lastCharacterIndex = 0;
                    foreach(Reward cr in SpinnyCar.Instance.m_rewards) {
                        if(cr.m_rewardId == r.m_rewardId) {
                            OG.Datastore.GameDb.lastCharacterIdRewarded = lastCharacterIndex;
                        }
                        lastCharacterIndex++;
                    }
                    // Ids are appended with a trailing space as separator.
                    OG.Datastore.GameDb.unlockedRewards += r.m_rewardId + " ";

                    var rewardDictionary = new System.Collections.Generic.Dictionary<string,string>();
                    rewardDictionary.Add ("unlockedCharacter", r.m_rewardId);
                }
            }
            // Saved only when a next reward exists.
            SpinnyCar.Instance.SaveDB();
        }
        else
        {
            m_carUnlockGlowImage.SetActive(false);
            m_challenge.SetActive(false);
            m_reward.SetActive(false);
        }
        
        if (rewardUnlocked)
        {
            Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxResultsPrize, false);
        }
        else
        {
            Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxResultsNormal, 1f);
        }

		LeanTween.delayedCall(0.67f, (obj1) => {
			OG.EngineDmz.GameMgr_GameOverAfterSetScore();
		});
    }
    #endregion

    #region Events
    public void OnRetryButtonClicked()
    {
        OG.Datastore.GameDb.numOfRetries += 1;
        // Hide results and fade in, reset under the fade at 0.5 s, fade out at 0.67 s, start the
        // run at 1.5 s.
        Singleton<SceneMgr>.Instance.ShowScene<ResultsScene>(false);
        OAnimation.PlayAnimationsInChildren(SpinnyCar.Instance.m_transition, "fadein");
        
        // Reset Scene
        LeanTween.delayedCall(0.5f, (obj1) => { 
            SpinnyCar.Instance.Reset();
        });
        
        LeanTween.delayedCall(0.67f, (obj1) => { 
            SpinnyCar.Instance.FadeoutTransition();
        });
        
        LeanTween.delayedCall(1.5f, (obj1) => {
            Singleton<SceneMgr>.Instance.ShowSceneSolo<IngameScene>();
        });
    }

    public void OnShopButtonClicked()
    {
        Singleton<SceneMgr>.Instance.ShowSceneSolo<ShopScene>();
    }

    public void OnShareButtonClicked()
    {
        // Sharing runs in the callback, after the screenshot is written.
        SpinnyCar.Instance.WriteScreenshot (() => {
            Singleton<OGNativeHelper>.Instance.ShareWithLastScreenshot (string.Format(OGKeyTech.OGNativeShareMessage, SpinnyCar.Instance.Score), OGKeyTech.OGNativeShareUrl);
        });
    }

    public void OnRateUsButtonClicked()
    {
        OG.RateUs.ShowNonincentRateUs();
    }

    public void OnHomeButtonClicked()
    {
        Singleton<SceneMgr>.Instance.ShowScene<ResultsScene>(false);
        OAnimation.PlayAnimationsInChildren(SpinnyCar.Instance.m_transition, "fadein");
        
        // Return to home
        LeanTween.delayedCall(0.5f, (obj1) => {
            Singleton<SceneMgr>.Instance.ShowSceneSolo<HomeScene>();
        });
    }
    #endregion
}
