/*
 * Lets a chunk prefab store several arrangements of its child parts. Each time the chunk is
 * enabled, one arrangement is picked at random and applied.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChunkPartSetting
{
	public int m_index;
	public bool m_isActive;
	public Vector3 m_localPosition = Vector3.zero;
	public Vector3 m_localEulerAngles = Vector3.zero;
}

[Serializable]
public class ChunkPreset
{
	public string name;
	public List<ChunkPartSetting> m_partSettings = new List<ChunkPartSetting>();
}

[ExecuteInEditMode]
public class ChunkCustomizer : MonoBehaviour
{
	public GameObject[] m_parts;
	public bool m_isSavePreset;
	public bool m_isLoadPreset;
	public int m_presetToLoad;

	public List<ChunkPreset> m_presets = new List<ChunkPreset>();

	void Awake()
	{
	}

	/// <summary>
	/// Runs on every enable, so a pooled chunk gets a fresh random preset each time it is reused.
	/// </summary>
	public void OnEnable()
	{
		if (m_presets.Count > 0)
		{
			ApplyPreset(m_presets[UnityEngine.Random.Range(0, m_presets.Count)]);
		}
	}

	void Update()
	{
	}

	/// <summary>
	/// Every part is hidden first, so parts that a preset does not list stay hidden.
	/// </summary>
	public void ApplyPreset(ChunkPreset preset)
	{
		foreach (var part in m_parts)
		{
			part.SetActive(false);
		}

		foreach (var setting in preset.m_partSettings)
		{
			// m_index must be a valid index into m_parts.
			var part = m_parts[setting.m_index];

			part.SetActive(setting.m_isActive);
			part.transform.localPosition = setting.m_localPosition;
			part.transform.localEulerAngles = setting.m_localEulerAngles;
		}
	}
}
