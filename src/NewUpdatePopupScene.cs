/*
 * One-time update popup. Showing it tries to activate the Xmas coin doubler. Any disable, such as
 * the close button, marks it as seen and returns to HomeScene. Sharing opens the share popup
 * marked as not a results share.
 */
using UnityEngine;

public class NewUpdatePopupScene : BaseScene
{
    #region Protected Methods
    override protected void OnViewDisable()
    {
        // Set before HomeScene is shown, because HomeScene's enable reads this flag; set later,
        // the popup would open again.
        OG.Datastore.GameDb.disableNewUpdatePopupForXmas = true;
        Singleton<SceneMgr>.Instance.ShowSceneSolo<HomeScene>();
    }
    
    override protected void OnViewEnable()
    {
        Singleton<OGEngineDmz>.Instance.ActivateFreeXmasCoinDoublerIfConditionsOk();
    }
    #endregion

    #region On Click Events
    public void OnCloseButtonClicked()
    {
        SetViewActive(false);
    }

    public void OnShareButtonClicked()
    {
        // Tells the share popup this share does not come from a run result.
        SpinnyCar.Instance.IsResultShare = false;
        Singleton<SceneMgr>.Instance.ShowScene<SharePopupScene>(true);
    }
    #endregion

    private void SaveAndSharePng()
    {
        // Load Texture
        Texture2D sharePng = Resources.Load<Texture2D>("Sprites/ChristmasShareImage-1200x630");
        // Loads a bundled image, writes it as PNG under persistentDataPath and shares that file.
        sharePng.Apply();
        
        // Encode to PNG
        byte[] pngBytes = sharePng.EncodeToPNG();
        
        // Save to path
        System.IO.File.WriteAllBytes(Application.persistentDataPath+"/XmasImageShare.png", pngBytes);
        OG.NativeHelper.ShareCustomImage(OGKey.HalloweenShareMsg, OGKeyTech.OGNativeShareUrl, Application.persistentDataPath+"/XmasImageShare.png");
    }
}
