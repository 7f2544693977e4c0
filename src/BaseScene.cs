/*
 * Shows and hides a scene's view object and keeps the component's enabled flag matched to it,
 * running a virtual hook that subclasses override on each change.
 */
using UnityEngine;

public class BaseScene : MonoBehaviour
{
    public GameObject m_view;
    public int m_backButtonPriority;

    public bool IsViewActive
    {
        get { return m_view.activeSelf; }
    }

    // called when IsViewActive false
    protected virtual void OnViewDisable()
    {
    }

    // called when IsViewActive true
    protected virtual void OnViewEnable()
    {
    }

    public bool SetViewActive(bool active)
    {
        // Returns false and runs no hook when the view already has the requested state, so each
        // hook runs once per real change.
        if (active == m_view.activeSelf)
        {
            return false;
        }

        this.enabled = active;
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
}
