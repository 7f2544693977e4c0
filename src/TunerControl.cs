using UnityEngine;

//makes the code run in the editor, not just play mode

[ExecuteInEditMode]
//slider tuner
public class TunerControl : MonoBehaviour
{
    public TunerSettings m_settings;
    public OLabel m_lblName;
    public OLabel m_lblValue;

    //handle of the slider's nob
    public GameObject m_refKnob;

    //where the slider starts
    public GameObject m_refMin;
    //ending
    public GameObject m_refMax;
//---------------------------

    public TunerControl()
    {
    }

    private void Start()
    {
        
    }

    //tuning slider updates
    private void Update()
    {
        // The value is clamped before the knob is placed, so the knob stays between the two ends.
        UpdateValue();
        UpdateKnob();
        m_lblName.UpdateLabel(m_settings.m_name);
        m_lblValue.UpdateLabel(m_settings.m_currentValue.ToString("F2"));
    }

    private void UpdateValue()
    {
        if (m_settings.m_currentValue < m_settings.m_minValue)
        {
            m_settings.m_currentValue = m_settings.m_minValue;
        }
        if (m_settings.m_currentValue > m_settings.m_maxValue)
        {
            m_settings.m_currentValue = m_settings.m_maxValue;
        }
    }

    //positions the knob, at the current value
    private void UpdateKnob()
    {
        // Local x runs from 0 to 1 across the range.
        m_refKnob.transform.localPosition = GetKnobPosition();
    }

    /// <summary>
    /// Gives the knob's local offset as the fraction of the range; for min 0, max 10 and current
    /// 2.5 that is x = 0.25.
    /// </summary>
    private Vector3 GetKnobPosition()
    {
        //if the range is empty, it returns zero
        if (m_settings.m_maxValue-m_settings.m_minValue <= 0.0f)
        {
            return Vector3.zero;
        }
        //else returns the value of x left or right
        return Vector3.right * ((m_settings.m_currentValue-m_settings.m_minValue) / (m_settings.m_maxValue-m_settings.m_minValue));
    }

    /// <summary>
    /// Does no clamping here; the next Update clamps the value into range.
    /// </summary>
    public void IncrementValue(bool positive)
    {
        m_settings.m_currentValue += (positive? m_settings.m_stepValue : -m_settings.m_stepValue);
    }

    //converts from a slider value, to a step
    public void SetValue(float touchX)
    {
        // factor is the touch position as a fraction between the two end markers in world x, and
        // can fall outside 0 to 1.
        float factor = (touchX-m_refMin.transform.position.x) / (m_refMax.transform.position.x-m_refMin.transform.position.x);
        float range = m_settings.m_maxValue - m_settings.m_minValue;
        int maxStep = Mathf.CeilToInt(range / m_settings.m_stepValue);
        // Rounds up to a whole step; with range 1, step 0.25 and factor 0.3 this gives step 2 and
        // value min + 0.5.
        int selectedStep = Mathf.CeilToInt(factor * maxStep);
        float selectedValue = ((float)selectedStep*m_settings.m_stepValue) + m_settings.m_minValue;
        // A range that is not a whole number of steps can overshoot max, so the result is clamped.
        m_settings.m_currentValue = Mathf.Clamp(selectedValue, m_settings.m_minValue, m_settings.m_maxValue);
    }
}
