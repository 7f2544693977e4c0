/*
 * Pause popup. Showing it sets time scale to 0 and pauses all audio. Closing it restores scale 1
 * and resumes the theme music only if music is enabled. The SFX and BGM buttons toggle SpinnyCar's
 * flags and refresh their icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePopupScene : BaseScene
{
	#region References
	public Image m_sfxButtonImage;
	public Image m_bgmButtonImage;
	public Sprite[] m_sfxButtonSprites;
	public Sprite[] m_bgmButtonSprites;
	#endregion

    #region Protected Methods
    override protected void OnViewDisable()
    {
        // Restored before the music resumes, whichever button closed the popup.
        Time.timeScale = 1;
        if(OG.Datastore.GameDb.musicEnabled)
            Singleton<OAudioMgr>.Instance.Resume(SpinnyCar.Instance.CurrentCarTheme.Bgm);
    }

    override protected void OnViewEnable()
    {
        Time.timeScale = 0;
        Singleton<OAudioMgr>.Instance.PauseAll();
        
        UpdateButtonSprites();
    }
    #endregion

    #region Events
    public void OnResumeButtonClicked()
    {
        SetViewActive(false);
    }

    public void OnHomeButtonClicked()
    {
        Singleton<SceneMgr>.Instance.ShowSceneSolo<HomeScene>();
    }

    public void OnSfxButtonClicked() {
        SpinnyCar.Instance.SfxEnabled = !SpinnyCar.Instance.SfxEnabled;
        UpdateButtonSprites();
    }

    public void OnBgmButtonClicked() {
        SpinnyCar.Instance.BgmEnabled = !SpinnyCar.Instance.BgmEnabled;
        UpdateButtonSprites();
    }

    private void UpdateButtonSprites() {
        // Index 1 shows on, 0 off, so each sprite array needs at least two entries.
        m_sfxButtonImage.sprite = m_sfxButtonSprites[SpinnyCar.Instance.SfxEnabled ? 1 : 0];
        m_bgmButtonImage.sprite = m_bgmButtonSprites[SpinnyCar.Instance.BgmEnabled ? 1 : 0];
    }
    #endregion
}
