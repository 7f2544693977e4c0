/*
 * Sharing popup with Facebook, Twitter and native buttons, where the Twitter button runs the same
 * native share as the native one. Each share button shares, then hides this popup and
 * NewUpdatePopupScene; the close button hides only this popup.
 */
using System.IO;
using UnityEngine;

public class SharePopupScene : BaseScene
{
    protected override void OnViewDisable()
    {
        base.OnViewDisable();
    }

    protected override void OnViewEnable()
    {
        base.OnViewEnable();
    }

    public void OnFacebookShareButtonClicked()
    {
        OG.Facebook.Share(
            string.Empty,
            OGKey.Xmas_Share_Title,
            OGKey.Xmas_Share_Description,
            OGKey.Xmas_Share_ShareUrl,
            OGKey.Xmas_Share_PhotoUrl);

        SetViewActive(false);
        Singleton<SceneMgr>.Instance.ShowScene<NewUpdatePopupScene>(false);
    }

    public void OnTwitterShareButtonClicked()
    {
        DoNativeShare();
        SetViewActive(false);
        Singleton<SceneMgr>.Instance.ShowScene<NewUpdatePopupScene>(false);
    }

    public void OnNativeShareButtonClicked()
    {
        DoNativeShare();
        SetViewActive(false);
        Singleton<SceneMgr>.Instance.ShowScene<NewUpdatePopupScene>(false);
    }

    public void OnCloseButtonClicked()
    {        
        SetViewActive(false);
    }

    private void DoNativeShare()
    {
        // A result share sends the last screenshot with a message formatted with the current
        // score; otherwise a bundled image is encoded to PNG, written to persistent storage and
        // shared by file path.
        if (SpinnyCar.Instance.IsResultShare)
        {
            Singleton<OGNativeHelper>.Instance.ShareWithLastScreenshot(string.Format(OGKeyTech.OGNativeShareMessage, SpinnyCar.Instance.Score), OGKeyTech.OGNativeShareUrl);
        }
        else
        {
            Texture2D image = Resources.Load<Texture2D>("Sprites/ChristmasShareImage-1200x630");

            image.Apply();
            byte[] ss = image.EncodeToPNG();

            // The same path is used every time, so each share overwrites the file.
            string savePath = Application.persistentDataPath + "/XmasImageShare.png";
            File.WriteAllBytes(savePath, ss);

            Singleton<OGNativeHelper>.Instance.ShareCustomImage(
                OGKey.XmasShareMsg,
                OGKey.Xmas_Share_ShareUrl,
                savePath);
        }
    }
}
