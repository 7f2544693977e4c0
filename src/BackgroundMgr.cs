/*
 * Keeps one instantiated background from the current car theme as a child of this object. The
 * first ApplyBackground uses the theme's default background, and later calls pick a random entry
 * from the theme's list. SetBackground destroys the previous instance, then copies the new one's
 * color into both cameras and its slope tint into the first level manager.
 */
using UnityEngine;

public class BackgroundMgr : MonoBehaviour
{
    public Transform m_parallaxFollowObject;

    public Background CurrentBackground { get; private set; }

    /// <summary>
    /// Set true until the first ApplyBackground call, which uses the theme default instead of a
    /// random pick.
    /// </summary>
    bool m_isFirstBackground = true;

    private void Awake()
    {
        CurrentBackground = null;
    }

    private void Start()
    {
    }

    public void ApplyBackground()
    {
        if (m_isFirstBackground)
        {
            m_isFirstBackground = false;
            SetBackground(SpinnyCar.Instance.CurrentCarTheme.DefaultBackground);
        }
        else
        {
            // Stays 0 when CurrentBackground matches no entry in the list.
            int currentIndex = 0;
            for (int i = 0; i < SpinnyCar.Instance.CurrentCarTheme.Backgrounds.Length; i++)
            {
                if (SpinnyCar.Instance.CurrentCarTheme.Backgrounds[i] == CurrentBackground)
                {
                    currentIndex = i;
                    break;
                }
            }
            // An offset of 1 to Length-1, wrapped modulo Length, always gives an index other than
            // currentIndex. For example, with Length 4, currentIndex 2 and a roll of 3, the result
            // is (2+3)%4 = 1.
            int randomIndex = (currentIndex + UnityEngine.Random.Range(1,
                SpinnyCar.Instance.CurrentCarTheme.Backgrounds.Length)) % SpinnyCar.Instance.CurrentCarTheme.Backgrounds.Length;
            SetBackground(SpinnyCar.Instance.CurrentCarTheme.Backgrounds[randomIndex]);
        }
    }

    public void SetBackground(Background background)
    {
        // The old instance is destroyed first, so only one background exists under this manager at
        // a time.
        DestroyBackground();
        CurrentBackground = Instantiate(background);
        SpinnyCar.Instance.m_camera.backgroundColor = CurrentBackground.m_backgroundColor;
        SpinnyCar.Instance.m_screenshotCamera.backgroundColor = CurrentBackground.m_backgroundColor;
        // The instance is parented first and then given a zero local position, which places it at
        // the manager's origin.
        CurrentBackground.gameObject.transform.parent = gameObject.transform;
        CurrentBackground.gameObject.transform.localPosition = Vector3.zero;
        CurrentBackground.gameObject.SetActive(true);
        SpinnyCar.Instance.m_levelMgrs[0].SetTextureTint(CurrentBackground.m_slopeTextureTint);
    }

    private void DestroyBackground()
    {
        if (CurrentBackground == null) { return; }
        Destroy(CurrentBackground.gameObject);
        CurrentBackground = null;
    }
}
