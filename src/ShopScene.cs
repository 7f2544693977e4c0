/*
 * Shop screen. Showing it shows the currency overlay without banner or icon, refreshes every
 * LockButton under the view, and sets a stored flag that turns off the shop button's new bubble.
 */
using UnityEngine;

public class ShopScene : BaseScene
{
    protected override void OnViewDisable()
    {
        base.OnViewDisable();
    }

    protected override void OnViewEnable()
    {
        base.OnViewEnable();

        Singleton<SceneMgr>.Instance.FindOverlaySceneOfType<CurrencyOverlay>().Show(false, false);

        LockButton[] lockButtons = m_view.GetComponentsInChildren<LockButton>();
        foreach (LockButton lockBtn in lockButtons)
        {
            lockBtn.UpdateLock();
        }

        OG.Datastore.GameDb.disableShopButtonNewBubble = true;
    }

    public void OnHomeButtonClicked()
    {
        Singleton<SceneMgr>.Instance.ShowSceneSolo<HomeScene>();
    }

    public void SelectCar(string carId)
    {
        SpinnyCar.Instance.SetActiveCar(carId);
        // Counts positions in m_rewards; the index of the last reward whose id equals carId is
        // stored, and nothing is stored when none matches.
        int it = 0;
        foreach (Reward reward in SpinnyCar.Instance.m_rewards)
        {
            if (reward.m_rewardId == carId)
            {
                OG.Datastore.GameDb.lastCharacterIdSelected = it;
            }
            ++it;
        }

        Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.CurrentCarTheme.CarStartSfx, false);

        Singleton<SceneMgr>.Instance.ShowSceneSolo<HomeScene>();
    }
}
