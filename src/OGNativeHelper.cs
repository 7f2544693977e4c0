using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
#if UNITY_IOS
using iOS;
#endif
using System.IO;

public class OGNativeHelper : Singleton<OGNativeHelper>, IOGNativeHelper 
{
    public OGNativeHelper() {}
    ////////////////////////////////////////////////////////////////////////////////////////
    // Common Helper
    ////////////////////////////////////////////////////////////////////////////////////////
    private bool m_logEnabled;
    public bool LogEnabled
    {
        get { return m_logEnabled; }
        set { m_logEnabled = value; }
    }


    #region IOGNativeHelper
    public void Init()
    {
        AlertInit();
        AppStoreInit();
        DeepLinkInit();
        ShareInit();
    }
    #endregion

    #region Alert
    //-------------------------------------------------------------------------
    // Alert
    private static AndroidJavaObject alertJo;
    public delegate void OnAlertDismissedDelegate(int buttonIndex);
    private OnAlertDismissedDelegate onAlertDismissedDelegate { get; set; }

    private void AlertInit()
    {
        if(!Application.isEditor)
        {
            alertJo = new AndroidJavaObject("com.rentelor.Alert");            
        }
        else
        {
            if(OG.NativeHelper.LogEnabled)
            {
                Debug.Log("OGNativeAlert InitMgr Alerts do not run in Editor.");
            }
        }
    }

    public void ShowAlert(string title, string msg, string otherButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate)
    {
        if(!Application.isEditor)
        {            
            if(OG.NativeHelper.LogEnabled)
            {
                Debug.Log("OGNativeAlert createAlert title:" + title + " msg:" + msg);    
            }
            
            this.onAlertDismissedDelegate = onAlertDismissedDelegate;
            alertJo.Call("CreateAlert", title, msg, otherButtonTitle);    
        }
        else
        {
            
        }
    }

    public void ShowAlert(string title, string msg, string cancelButtonTitle, string otherButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate)
    {
        if(!Application.isEditor)
        {
            this.onAlertDismissedDelegate = onAlertDismissedDelegate;
            alertJo.Call("CreateAlert", title, msg, cancelButtonTitle, otherButtonTitle);
        }
        else
        {
            
        }
       
    }

    // Callback from Java
    // On Alert 's button pressed
    public void OnAlertDismissed(string buttonStr)
    {
        int buttonIndex;
        if(int.TryParse(buttonStr, out buttonIndex))
        {
            StartCoroutine(PerformAlertDismissedCallBack(buttonIndex));
        }
    }

    private IEnumerator PerformAlertDismissedCallBack(int buttonIndex)
    {
        if(onAlertDismissedDelegate!=null)
        {
            yield return new WaitForSeconds(0.2f);
            OnAlertDismissedDelegate alertDismissedDelegate = onAlertDismissedDelegate;
            onAlertDismissedDelegate = null;
            alertDismissedDelegate(buttonIndex);
        }
        yield return null;
    }

    #endregion

    #region AppStore
    //-------------------------------------------------------------------------
    // AppStore
    public delegate void OnAppStoreCloseDelegate();
    private static AndroidJavaObject appStoreJo;
    public OnAppStoreCloseDelegate onAppStoreCloseDelegate;

    private void AppStoreInit()
    {
        if(!Application.isEditor)
        {
            appStoreJo = new AndroidJavaObject("com.rentelor.InAppAppStore");
        }
    }
    public void OpenDeviceAppStore(string appleAppId, string androidPackageName)
    {
        if(Application.isEditor)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id="+androidPackageName);
            return;
        }
        
        isAppStoreOpened = true;
        Application.OpenURL("market://details?id="+androidPackageName);
    }

    public void OpenInAppAppStore(string appleAppId, string androidPackageName)
    {
        if(Application.isEditor)
        {
            return;
        }
        isAppStoreOpened = true;
        appStoreJo.Call("OpenInAppStore", androidPackageName);	
    }

    // Callback from Native Bridge
    // Callback from Android Java via UnitySendMessage from java OGNativeAppStore
    public void OnAppStoreClose(string message)
    {
        if(OG.NativeHelper.LogEnabled)
        {
            Debug.Log("<<<<< [CALLBACK] OGNativeAppStore.OnInAppAppStoreClosed() called received");
        }            
        if(isAppStoreOpened)
        {
            isAppStoreOpened = false;
            if(onAppStoreCloseDelegate != null)
            {
                onAppStoreCloseDelegate();
            }
        }
    }
    #endregion

    //-------------------------------------------------------------------------
    // _OnApplicationPause

    private bool isAppStoreOpened = false;
    public void _OnApplicationPause(bool pauseStatus)
    {
        if(Application.isEditor)
        {
            return;
        }
        if(!pauseStatus)
        {
            //android back from app store
            OnAppStoreClose(null);
        }
    }


    #region Deep Link (DetectApp, OpenApp)
    ////////////////////////////////////////////////////////////////////////////////////////
    // DeepLink
    ////////////////////////////////////////////////////////////////////////////////////////
    private static AndroidJavaObject deepLinkJo;

    private void DeepLinkInit()
    {
        if(Application.isEditor)
        {
            return;
        }
        deepLinkJo = new AndroidJavaObject("com.rentelor.DeepLink");
    }

    // android : by packageName, ios: deep link
    public bool DetectApp(string iOSDeepLink, string androidPackageName)
    {
        bool result = false;
        if (Application.isEditor)
        {
            if(OG.NativeHelper.LogEnabled)
            {
                Debug.Log ("In OGDeepLink.DetectGame() :: Unable to detect game in Unity Editor. Returning False.");
            }
        }
        else
        {
            if(iOSDeepLink == null || androidPackageName == null)
            {
                if(OG.NativeHelper.LogEnabled)
                {
                    Debug.Log("[ OGDeepLink ] DetectApp() :: Unable to detect game. iOSDeepLink or androidPackageName is null.");
                }
                return false;
            }
            result = deepLinkJo.Call<bool>("DetectGame", androidPackageName);
        }
        return result;
    }

    public void OpenApp(string iOSDeepLink, string androidPackageName)
    {
        if (Application.isEditor)
        {
            if(OG.NativeHelper.LogEnabled)
            {
                Debug.Log ("In OGDeepLink.OpenGame() :: Unable to open game in Unity Editor. Returning False.");
            }
        }
        else
        {
            if(iOSDeepLink == null || androidPackageName == null)
            {
                if(OG.NativeHelper.LogEnabled)
                {
                    Debug.Log("[ OGDeepLink ] OpenGame() :: Unable to open game. iOSDeepLink or androidPackageName is null.");
                }
                return;
            }
            deepLinkJo.Call("OpenGame", androidPackageName);                
        }
    }

    #endregion

    #region iOS Exclude File From Icloud Backup
    ////////////////////////////////////////////////////////////////////////////////////////
    // Exclude File From Icloud Backup
    ////////////////////////////////////////////////////////////////////////////////////////
    public bool ExcludeFilePathFromICloudBackup(string filePath)
    {
#if UNITY_IOS
        if(!Application.isEditor)
        {
            if(OG.IOS.addSkipBackupAttributeOfFileAtPath(filePath))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
#endif
        return false;
    }

    #endregion

    #region Native Keyboard
    ////////////////////////////////////////////////////////////////////////////////////////
    // Native Keyboard
    ////////////////////////////////////////////////////////////////////////////////////////
    public delegate void OnKeyboardDoneEvent(string text);
    private OnKeyboardDoneEvent m_onKeyboardDoneEvent;

    private TouchScreenKeyboard m_keyboard;	

    // Native keyboard for better support for custom languages (e.g. SEA)
    public void OpenKeyboard(string text, OnKeyboardDoneEvent onKeyboardDoneEvent,
        TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false,
        bool secure = false, bool alert = false, string textPlaceholder = "")
    {
        m_onKeyboardDoneEvent = onKeyboardDoneEvent;
        m_keyboard = TouchScreenKeyboard.Open (text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
        StartCoroutine("OnOpenKeyboard");
    }

    IEnumerator OnOpenKeyboard()
    {
        while (m_keyboard !=null)
        {
            if (m_keyboard.done)
            {
                string updatedText = m_keyboard.text;
                m_keyboard = null;
                OnKeyboardDoneEvent onKeyboardDoneEvent = m_onKeyboardDoneEvent;
                m_onKeyboardDoneEvent = null;
                if (onKeyboardDoneEvent != null)
                {
                    onKeyboardDoneEvent(updatedText);
                    yield break;
                }
            }
            yield return new WaitForEndOfFrame();
        }
        StopCoroutine("OnOpenKeyboard");
    }
    #endregion

    #region Native Share & Screenshot
    ////////////////////////////////////////////////////////////////////////////////////////
    // Native share
    ////////////////////////////////////////////////////////////////////////////////////////
    private static AndroidJavaObject shareJo;

    private void ShareInit()
    {
        if (!Application.isEditor)
        {
            shareJo = new AndroidJavaObject("com.rentelor.NativeShare");
        }
    }
    public void TakeScreenshot()
    {
        StartCoroutine(TakeScreenshotCoroutine());
    }
    public void ShareWithLastScreenshot(string msg, string link)
    {
        StartCoroutine(ShareWithLastScreenshotCoroutine(msg, link));
    }
    public void TakeScreenshotAndShare(string msg, string link)
    {
        StartCoroutine(TakeScreenshotAndShareCoroutine(msg, link));
    }
    public void ShareCustomImage(string msg, string link, string imageFilePath)
    {
        if(!File.Exists(imageFilePath))
        {
            if(OG.NativeHelper.LogEnabled)
            {
                Debug.LogError("Image file not found: "+imageFilePath+", Share Terminated");
            }
            return;
        }

        if(msg==null)
        {
            if(OG.NativeHelper.LogEnabled)
            {
                Debug.LogError("No message found,  Share Terminated");
            }
            return;
        }

        StartCoroutine(ShareCustomImageCoroutine(msg, link, imageFilePath));
    }
    private IEnumerator TakeScreenshotCoroutine()
    {
        yield return new WaitForEndOfFrame();
        TakeScreenshotImplement();
    }
    private IEnumerator ShareWithLastScreenshotCoroutine(string msg, string link)
    {
        yield return new WaitForEndOfFrame();
        if(!File.Exists(screenshotFilePath))
        {
            TakeScreenshotImplement();
        }
        ShareCustomImage(msg, link, screenshotFilePath);
    }

    private IEnumerator TakeScreenshotAndShareCoroutine(string msg, string link)
    {
        yield return new WaitForEndOfFrame();
        TakeScreenshotImplement();
        ShareCustomImage(msg, link, screenshotFilePath);
    }

    private IEnumerator ShareCustomImageCoroutine(string msg, string link, string imageFilePath)
    {
        yield return new WaitForEndOfFrame();
        ShareCustomImageImplement(msg, link, imageFilePath);
    }


    string screenshotFilePath { get { return Application.persistentDataPath + "/Screenshot.png"; } }
    private void TakeScreenshotImplement()
    {
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();
        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);


        
        File.WriteAllBytes(screenshotFilePath, dataToSave);
#if !UNITY_EDITOR && UNITY_IOS
        E2EUtils.ExcludeFilePathFromICloudBackup(screenshotFilePath);
#endif
        if(OG.NativeHelper.LogEnabled)
        {
            Debug.Log("capture screenshot at path: " + screenshotFilePath);
        }
    }
        
    private void ShareCustomImageImplement(string msg, string link, string imageFilePath)
    {
        if (!Application.isEditor)
        {
            string fullShareMsg = msg + "\n"+ link;
            shareJo.Call("shareMsgAndPhoto", fullShareMsg, imageFilePath);
        }
    }
    #endregion


    #region Backdoor
    ////////////////////////////////////////////////////////////////////////////////////////
    // Backdoor
    ////////////////////////////////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////////////////////
    // Backdoor : Alert
    ////////////////////////////////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////////////////////
    public void _ShowAlert()
    {
          ShowAlert("Title", "This is a sample message ★", "No, thanks", "★Let's do it!★", _BackdoorSample_OnAlertDismissed);
    }

    void _BackdoorSample_OnAlertDismissed(int buttonIndex)
    {
        if(LogEnabled)
        {
            Debug.LogFormat("<<<<< [CALLBACK] OnAlertDismissed callback received\nbuttonIndex={0}\n\n", buttonIndex);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////
    // Backdoor : AppStore
    ////////////////////////////////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////////////////////
    public void _OpenInAppAppStore()
    {
        Singleton<OGNativeHelper>.Instance.OpenInAppAppStore("YOUR_APPLE_APP_ID", "com.rentelor.noone");
    }
    public void _OpenDeviceAppStore()
    {
        Singleton<OGNativeHelper>.Instance.OpenDeviceAppStore("YOUR_APPLE_APP_ID", "com.rentelor.noone");
    }

    ////////////////////////////////////////////////////////////////////////////////////////
    // Backdoor : Deep Link
    ////////////////////////////////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////////////////////
    public void _DetectAppInstall()
    {
        bool appInstalled = Singleton<OGNativeHelper>.Instance.DetectApp("tough2sd", "com.rentelor.noone");
        string statusMessageToSend = string.Format("Tough2 installed: [ {0} ]", appInstalled ? "Yes" : "No");
        OGUtil.SendStatusToBackdoor(statusMessageToSend);
    }

    public void _OpenApp()
    {
        Singleton<OGNativeHelper>.Instance.OpenApp("tough2sd", "com.rentelor.noone");
    }
    ////////////////////////////////////////////////////////////////////////////////////////
    // Backdoor : Native Keyboard
    ////////////////////////////////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////////////////////
    public void _ShowKeyboard()
    {
        OpenKeyboard("Prefilled Text", _BackdoorSample_OnKeyboardDone);
    }
    void _BackdoorSample_OnKeyboardDone(string text)
    {
        if(OG.NativeHelper.LogEnabled)
        {
            Debug.LogFormat("<<<<< [CALLBACK] OGNativeHelperSample :: OnKeyboardDone callback received\nText=[{0}]\n\n", text); 
        }
    }
    ////////////////////////////////////////////////////////////////////////////////////////
    // Backdoor : Native Share
    ////////////////////////////////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////////////////////
    public void _TakeScreenshot()
    {
        TakeScreenshot();
        OGUtil.SendStatusToBackdoor("Screenshot Taken");
    }

    public void _Share()
    {
        ShareWithLastScreenshot("Think you can do better? Download Toughest Game Ever 2! #Games", "http://link.example/game");
        OGUtil.SendStatusToBackdoor("Shared");
    }

    public void _TakeScreenshotAndShare()
    {
        TakeScreenshotAndShare("Think you can do better? Download Toughest Game Ever 2! #Games", "http://link.example/game");
        OGUtil.SendStatusToBackdoor("Screenshot Taken and Shared");
    }
    public void _RegisterBackdoor()
    {
        OG.Backdoor.AddTitle("[ OGNativeHelper ]");

        OG.Backdoor.AddButton( "Enable/Disable Logs",
                               delegate {
            OG.NativeHelper.LogEnabled = !OG.NativeHelper.LogEnabled;
            OGUtil.SendStatusToBackdoor("OGNativeHelper Log Enabled = " + OG.NativeHelper.LogEnabled);
        });

        OG.Backdoor.AddButton("Open InApp AppStore (Tough2)", Singleton<OGNativeHelper>.Instance._OpenInAppAppStore );
        OG.Backdoor.AddButton("Open Device AppStore (Tough2)", Singleton<OGNativeHelper>.Instance._OpenDeviceAppStore );
        OG.Backdoor.AddSpacing();
        OG.Backdoor.AddButton("Detect App Installed (Tough2)", Singleton<OGNativeHelper>.Instance._DetectAppInstall );
        OG.Backdoor.AddButton("Open App (Tough2)", Singleton<OGNativeHelper>.Instance._OpenApp );


        OG.Backdoor.AddButton( "Detect URL Schemes 0~99 in ios",
                               delegate {
            for(int i=0; i<100; i++)
            {
                if(OG.NativeHelper.LogEnabled)
                {
                    Debug.Log(string.Format("detect comrentelor{0} = {1}", OGUtil.PadZero(i, 4), Singleton<OGNativeHelper>.Instance.DetectApp("comrentelor" + OGUtil.PadZero(i, 4), "comrentelor" + OGUtil.PadZero(i, 4))));
                }
            }
        });

        OG.Backdoor.AddSpacing();
        OG.Backdoor.AddButton("Take Screenshot", Singleton<OGNativeHelper>.Instance._TakeScreenshot);
        OG.Backdoor.AddButton("Share", Singleton<OGNativeHelper>.Instance._Share);
        OG.Backdoor.AddButton("Take Screenshot & Share", Singleton<OGNativeHelper>.Instance._TakeScreenshotAndShare);

        OG.Backdoor.AddSpacing();
        OG.Backdoor.AddButton("Show Alert", Singleton<OGNativeHelper>.Instance._ShowAlert);
        OG.Backdoor.AddSpacing();            
        OG.Backdoor.AddButton("Show Keyboard", Singleton<OGNativeHelper>.Instance._ShowKeyboard);
    }
    #endregion
}
