/*
 * In the editor, each frame points its settings at the referenced preset's settings object, so
 * both share one instance and edits to either show in both.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CarAdjustmentPresetCopy : CarAdjustmentPreset
{
	public CarAdjustmentPreset m_reference;

	public void Update()
	{
		if (m_reference != null)
		{
			m_settings = m_reference.m_settings;
		}
	}
}
