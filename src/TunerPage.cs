/*
 * On start, registers each TunerSettings with SpinnyCar and builds one TunerControl child per
 * setting, stacking them by m_offset.
 */
using UnityEngine;

public class TunerPage : MonoBehaviour
{
    //number of settings in each page
    public TunerSettings[] m_tunerSettings;
    public GameObject m_prefabTunerControl;
    public Vector3 m_offset;

//---------------

    public TunerPage()
    {
    }

    //register tuner settings

    private void Start()
    {
        
        Vector3 nextOffset = Vector3.zero;
        foreach (TunerSettings tunerSetting in m_tunerSettings)
        {
            SpinnyCar.Instance.RegisterTuner(tunerSetting);
            GameObject tunerTemp = (GameObject)Instantiate(m_prefabTunerControl);
            tunerTemp.transform.parent = gameObject.transform;
            // Each control sits one m_offset past the last; e.g. offset (0,-1,0) puts the third at
            // (0,-2,0).
            tunerTemp.transform.localPosition = nextOffset;
            TunerControl tuner = tunerTemp.GetComponent<TunerControl>();
            // TunerSettings is a class, so edits made through this control change the registered
            // object.
            tuner.m_settings = tunerSetting;
            tunerTemp.SetActive(true);
            nextOffset += m_offset;
        }
    }

    private void Update()
    {
    }
}
