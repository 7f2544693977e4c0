/*
 * Applies the first skin whose name exactly equals the given name; an unknown name changes
 * nothing.
 */
using UnityEngine;

public class SpriteSwapper : MonoBehaviour
{
	public SpriteSkin[] m_skins;

	public void ApplySkin(string name)
	{
		foreach (SpriteSkin skin in m_skins)
		{
			if (skin.m_name == name)
			{
				skin.ApplySkin();
				break;
			}
		}
	}
}
