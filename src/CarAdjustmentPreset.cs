/*
 * Holds one car layout's settings, its sprite renderers and the skins it can wear. Skins are
 * looked up by exact name.
 */
using UnityEngine;

public class CarAdjustmentPreset : MonoBehaviour
{
	public CarAdjustmentSettings m_settings;

	public SpriteRenderer m_body;
	public SpriteRenderer m_frontWheel;
	public SpriteRenderer m_rearWheel;

	public CarSkin[] m_skins;

	/// <summary>
	/// Swaps the three sprites to the first skin whose name matches; an unknown id leaves the
	/// sprites unchanged.
	/// </summary>
	public void ApplySkin(string id)
	{
		foreach (var skin in m_skins)
		{
			if (skin.m_name == id)
			{
				m_body.sprite = skin.m_bodySprite;
				m_frontWheel.sprite = skin.m_frontWheelSprite;
				m_rearWheel.sprite = skin.m_rearWheelSprite;

				if (SpinnyCar.Instance == null)
				{
					return;
				}

				break;
			}
		}
	}

	public CarSkin GetSkin(string id)
	{
		foreach (var skin in m_skins)
		{
			if (skin.m_name == id)
			{
				return skin;
			}
		}

		return null;
	}
}
