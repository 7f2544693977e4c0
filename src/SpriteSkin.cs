/*
 * A named skin pairs each listed renderer with a fixed sprite; applying it overwrites those
 * renderers' sprites in array order.
 */
using UnityEngine;
using System;

[Serializable]
public class SpriteSkinAssignment
{
	public SpriteRenderer m_spriteRenderer;
	public Sprite m_sprite;
}

[Serializable]
public class SpriteSkin
{
	public string m_name;
	public SpriteSkinAssignment[] m_skinAssignments;

	public void ApplySkin()
	{
		foreach (SpriteSkinAssignment skinAssignment in m_skinAssignments)
		{
			skinAssignment.m_spriteRenderer.sprite = skinAssignment.m_sprite;
		}
	}
}
