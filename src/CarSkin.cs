/*
 * Serializable data for one car skin: its name, sprites for the body, wheels and egg pieces, and
 * optional sounds and level-skin overrides.
 */
using UnityEngine;
using System;

[Serializable]
public class CarSkin
{
    public string m_name;
    public Sprite m_bodySprite;
    public Sprite m_frontWheelSprite;
    public Sprite m_rearWheelSprite;
    public Sprite m_eggSprite;
    public Sprite m_eggCrackTopSprite;
    public Sprite m_eggCrackBottomSprite;
    public AudioClip m_carStartSfx;

    public int[] m_overrideSkinIndexes;

    public int m_overrideDefaultSkinIndex;

    public AudioClip m_overrideBGM;
    /// <summary>
    /// Box uses these clips instead of the global crack sounds when the array is non-empty.
    /// </summary>
    public AudioClip[] m_overrideEggCrackSfx;
}
