/*
 * Settings screen that toggles sound effects and background music and restores a purchase. Showing
 * it hides the currency overlay and sets both toggle sprites from SpinnyCar's current flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScene : BaseScene
{
    public Image m_sfxButtonImage;
    public Image m_bgmButtonImage;

    public Sprite[] m_sfxButtonSprites;
    public Sprite[] m_bgmButtonSprites;

    protected override void OnViewDisable()
    {
    }

    protected override void OnViewEnable()
    {
        OG.EngineDmz.SettingScene_OnShow();
        UpdateButtonSprites();
        Singleton<SceneMgr>.Instance.ShowOverlayScene<CurrencyOverlay>(false);
    }

    public void OnHomeButtonClicked()
    {
        OG.EngineDmz.SettingScene_OnClose();
        // ShowSceneSolo hides every main scene, this one included, before showing HomeScene.
        Singleton<SceneMgr>.Instance.ShowSceneSolo<HomeScene>();
    }

    public void OnRestoreIAPButtonClicked()
    {
        string productOGKey = OGKey.OGIapRemoveAdId;
        OG.Iap.RestoreProduct(productOGKey, false);
    }

    public void OnSfxButtonClicked()
    {
        SpinnyCar.Instance.SfxEnabled = !SpinnyCar.Instance.SfxEnabled;
        UpdateButtonSprites();
    }

    public void OnBgmButtonClicked()
    {
        SpinnyCar.Instance.BgmEnabled = !SpinnyCar.Instance.BgmEnabled;
        UpdateButtonSprites();
    }

    private void UpdateButtonSprites()
    {
        // Index 1 is used when a setting is on and 0 when it is off, so each sprite array needs at
        // least two entries.
        m_sfxButtonImage.sprite = m_sfxButtonSprites[SpinnyCar.Instance.SfxEnabled ? 1 : 0];
        m_bgmButtonImage.sprite = m_bgmButtonSprites[SpinnyCar.Instance.BgmEnabled ? 1 : 0];
    }
}
