/*
 * Serializable slider data: a named value bounded by min, max and step.
 */
using UnityEngine;

[System.Serializable]
//store simple data
public class TunerSettings
{
    public string m_name;
    public float m_minValue;
    public float m_maxValue;
    public float m_stepValue;
    public float m_currentValue;
}
