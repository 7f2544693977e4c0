/*
 * Singleton that holds the main scene and overlay scene lists and switches their views. Awake
 * hides every view and disables every scene component, and after that scenes are shown or hidden
 * by type through BaseScene.SetViewActive. Lookups compare exact runtime types, so a subclass
 * never matches a query for its base, and they return the first match or null.
 */
using UnityEngine;

public class SceneMgr : Singleton<SceneMgr>
{
    public BaseScene[] m_scenes;
    public OverlayScene[] m_overlayScenes;

    #region MonoBehaviour functions

    private void Awake()
    {
        Init();
    }

    #endregion

    public void Init()
    {
        // Views are switched off directly here, so no OnViewDisable hooks run at start-up.
        foreach (BaseScene scene in m_scenes)
        {
            scene.enabled = false;
            scene.m_view.SetActive(false);
        }

        foreach (OverlayScene scene in m_overlayScenes)
        {
            scene.enabled = false;
            scene.m_view.SetActive(false);
        }
    }

    public void ShowScene<T>(bool isActive) where T : BaseScene
    {
        BaseScene scene = FindSceneOfType<T>();

        if (scene == null)
            return;

        scene.SetViewActive(isActive);
    }

    public void ShowSceneSolo<T>() where T : BaseScene
    {
        // Only main scenes are hidden, so overlays keep their state when a scene is shown alone.
        DisableAllScenes();

        ShowScene<T>(true);
    }

    public void DisableAllScenes()
    {
        foreach (BaseScene scene in m_scenes)
        {
            scene.SetViewActive(false);
        }
    }

    public T FindSceneOfType<T>() where T : BaseScene
    {
        foreach (BaseScene scene in m_scenes)
        {
            if (scene.GetType() == typeof (T))
            {
                return scene as T;
            }
        }

        return null;
    }

    #region Overlays

    public void ShowOverlayScene<T>(bool isActive) where T : OverlayScene
    {
        OverlayScene scene = FindOverlaySceneOfType<T>();

        if (scene == null)
            return;

        scene.SetViewActive(isActive);
    }

    public T FindOverlaySceneOfType<T>() where T : OverlayScene
    {
        foreach (OverlayScene scene in m_overlayScenes)
        {
            if (scene.GetType() == typeof (T))
            {
                return scene as T;
            }
        }

        return null;
    }

    #endregion

    public bool IsBackButtonPriority(BaseScene scene)
    {
        // Only active scenes count, and equality with the highest wins, so all tied scenes get
        // true. Example: with active priorities 1 and 3, only a priority-3 scene returns true.
        int maxPriority = int.MinValue;
        bool healthButtonsActive = false;
        foreach (BaseScene otherScene in m_scenes)
        {
            if (otherScene.IsViewActive)
            {                
                if (otherScene.m_backButtonPriority > maxPriority)
                {
                    maxPriority = otherScene.m_backButtonPriority;
                }
            }
        }

        return scene.m_backButtonPriority == maxPriority;
    }
}
