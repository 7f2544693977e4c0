using UnityEngine;

public class DisableOnTime : MonoBehaviour
{
    public float m_timeToDisable = 1.0f;
    private int m_disableCallId;
    public void OnEnable()
    {
        // Every enable schedules a disable after m_timeToDisable seconds; OnDisable cancels it, so
        // no earlier call fires after a re-enable or a destroy.
        m_disableCallId = LeanTween.delayedCall(m_timeToDisable, () =>
        {
            gameObject.SetActive(false);
        }).id;
    }
    void OnDisable()
    {
        LeanTween.cancel(m_disableCallId);
    }
    void Start()
    {
    }

    void Update()
    {
    }
}
