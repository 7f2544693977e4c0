/*
 * Home menu. On show it resets the game, fades the transition out and shows the currency overlay.
 * The first time, it opens the new-update popup. Once that popup has been dismissed, it waits 0.67
 * s, then tries the Xmas coin doubler and runs the home-shown hook. The buttons switch to other
 * scenes, buy ad removal or quit.
 */
using UnityEngine;

public class HomeScene : BaseScene
{
    #region Protected Methods
    override protected void OnViewDisable()
    {
    }

    override protected void OnViewEnable()
    {
        SpinnyCar.Instance.Reset();
        SpinnyCar.Instance.FadeoutTransition();
		Singleton<SceneMgr>.Instance.FindOverlaySceneOfType<CurrencyOverlay>().Show(true, false);

        // NewUpdatePopupScene sets this flag before returning here, so the popup appears until its
        // first close.
        if(OG.Datastore.GameDb.disableNewUpdatePopupForXmas) {
            LeanTween.delayedCall(0.67f, (obj) => {
                Singleton<OGEngineDmz>.Instance.ActivateFreeXmasCoinDoublerIfConditionsOk();
                OG.EngineDmz.HomeScene_OnShow();
            });
        }
        else {
            Singleton<SceneMgr>.Instance.ShowSceneSolo<NewUpdatePopupScene>();
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Starts a run; IngameScene's enable handles the setup.
    /// </summary>
    public void OnPlayButtonClicked()
    {
        Singleton<SceneMgr>.Instance.ShowSceneSolo<IngameScene>();
    }

    public void OnShopButtonClicked()
    {
        Singleton<SceneMgr>.Instance.ShowSceneSolo<ShopScene>();
    }

    public void OnRateUsButtonClicked()
    {
        OG.RateUs.ShowNonincentRateUs();
    }

    public void OnSettingsButtonClicked()
    {
        Singleton<SceneMgr>.Instance.ShowSceneSolo<SettingsScene>();
    }

    public void OnNoAdsButtonClicked()
    {
        OG.Iap.PurchaseProduct(OGKey.OGIapRemoveAdId, false);
    }

    public void OnAndroidBackButtonClicked()
    {
        Application.Quit();
    }
    #endregion
}
