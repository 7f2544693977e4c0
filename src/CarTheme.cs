/*
 * Holds one car's presentation assets. Each accessor falls back to the matching field of
 * SpinnyCar's default theme when its own field is unset.
 */
using System;
using UnityEngine;

[Serializable]
public class CarTheme
{
	public string m_name;

	public string m_eggSkin;

	public AudioClip m_bgm;
	public AudioClip m_carStartSfx;

	public Background m_defaultBackground;
	public Background[] m_backgrounds;

	public string EggSkin
	{
		get
		{
			// Both null and an empty string fall back to the default skin name, which
			// SelectedEggPrefab then matches against egg names.
			return m_eggSkin == null || m_eggSkin.Length == 0 ? SpinnyCar.Instance.DefaultCarTheme.m_eggSkin : m_eggSkin;
		}
	}

	public AudioClip Bgm
	{
		get
		{
			return m_bgm == null ? SpinnyCar.Instance.DefaultCarTheme.m_bgm : m_bgm;
		}
	}

	public AudioClip CarStartSfx
	{
		get
		{
			return m_carStartSfx == null ? SpinnyCar.Instance.DefaultCarTheme.m_carStartSfx : m_carStartSfx;
		}
	}

	public Background DefaultBackground
	{
		get
		{
			return m_defaultBackground == null ? SpinnyCar.Instance.DefaultCarTheme.m_defaultBackground : m_defaultBackground;
		}
	}

	public Background[] Backgrounds
	{
		get
		{
			// An empty array counts as unset, so a theme with zero backgrounds uses the default's
			// list.
			return m_backgrounds == null || m_backgrounds.Length <= 0 ? SpinnyCar.Instance.DefaultCarTheme.m_backgrounds : m_backgrounds;
		}
	}
}
