using UnityEngine;

/// <summary>
/// Unlike BaseScene, visibility here is polled: Update re-evaluates it every frame.
/// </summary>
public class SceneOverlay : MonoBehaviour
{
    public GameObject m_view;
    public BaseScene[] m_allowedScenes;

    public bool IsViewActive
    {
        get { return m_view.activeSelf; }
    }

    #region MonoBehaviour functions

    public virtual void Update()
    {
        // Because this runs every frame, showing or hiding m_view from outside lasts only until
        // the next Update.
        SetViewActive(ShouldEnableOverlay());
    }

    #endregion

    #region Overlay functions

    /// <summary>
    /// Returns true if an Overlay is supposed to be displayed
    /// </summary>
    /// <returns>Whether or not to show overlay</returns>
    protected virtual bool ShouldEnableOverlay()
    {
        // An empty m_allowedScenes keeps the overlay hidden.
        foreach (BaseScene scene in m_allowedScenes)
        {
            if (scene.IsViewActive)
                return true;
        }

        return false;
    }

    // called when IsViewActive false
    protected virtual void OnViewDisable()
    {
    }

    // called when IsViewActive true
    protected virtual void OnViewEnable()
    {
    }

    private bool SetViewActive(bool active)
    {
        // The hooks run only on an actual change, not on repeated calls with the same state.
        if (active == m_view.activeSelf)
        {
            return false;
        }

        m_view.SetActive(active);
        if (active)
        {
            OnViewEnable();
        }
        else
        {
            OnViewDisable();
        }

        return true;
    }

    #endregion
}
