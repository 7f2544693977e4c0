using UnityEngine;

public class DisableOnTime : MonoBehaviour
{
    public float m_timeToDisable = 1.0f;
    public void OnEnable()
    {
        // Every enable schedules a disable after m_timeToDisable seconds; calls scheduled earlier
        // are not cancelled.
        LeanTween.delayedCall(m_timeToDisable, () =>
        {
            gameObject.SetActive(false);
        });
    }
    void Start()
    {
    }

    void Update()
    {
    }
}
