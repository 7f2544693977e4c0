/*
 * BackgroundSkin groups what one look needs: sprites, tints and vertical offsets for three layer
 * groups, tints for two gradients, a camera color and a slope-texture tint. The manager pushes one
 * skin onto every renderer it references. ApplyRandomSkin and ApplySkin choose which skin to
 * apply. Each honors the default index once, then nudges the choice when it would repeat the skin
 * already shown.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundSkin
{
    public string m_name;
    public Color m_backgroundColor;
    public Sprite m_spriteNear;
    public Sprite m_spriteMid;
    public Sprite m_spriteFar;
    public Color m_tintNear, m_tintMid, m_tintFar;
    public float m_offsetNear, m_offsetMid, m_offsetFar;
    public Color m_tintForegroundGradient;
    public Color m_tintBackgroundGradient;
    public Color m_tintSlopeTexture;
}

public class BackgroundSkinManager : MonoBehaviour
{
    public SpriteRenderer[] m_layerNear;
    public SpriteRenderer[] m_layerMid;
    public SpriteRenderer[] m_layerFar;
    public SpriteRenderer m_foregroundGradient;
    public SpriteRenderer m_backgroundGradient;
    public BackgroundSkin[] m_skins;
    /// <summary>
    /// A nonnegative value forces the next Apply call to use the default, and that call then sets
    /// it to -1 so later calls are random.
    /// </summary>
    public int m_defaultSkinIndex;

    /// <summary>
    /// The last skin passed to SetSkin, compared by reference to avoid picking the same skin twice
    /// in a row.
    /// </summary>
    BackgroundSkin m_currentSkin;

    public void SetSkin(BackgroundSkin skin)
    {
        m_currentSkin = skin;
        // Each renderer gets the sprite, the tint and a new local y, with x and z kept. It is
        // disabled when the tint's alpha is 0, so a fully transparent layer is not drawn.
        foreach (SpriteRenderer sr in m_layerNear)
        {
            sr.sprite = skin.m_spriteNear;
            sr.color = skin.m_tintNear;
            Vector3 vec = sr.gameObject.transform.localPosition;
            vec.y = skin.m_offsetNear;
            sr.gameObject.transform.localPosition = vec;
            sr.enabled = skin.m_tintNear.a > 0.0f;
        }
        foreach (SpriteRenderer sr in m_layerMid)
        {
            sr.sprite = skin.m_spriteMid;
            sr.color = skin.m_tintMid;
            Vector3 vec = sr.gameObject.transform.localPosition;
            vec.y = skin.m_offsetMid;
            sr.gameObject.transform.localPosition = vec;
            sr.enabled = skin.m_tintMid.a > 0.0f;
        }
        foreach (SpriteRenderer sr in m_layerFar)
        {
            sr.sprite = skin.m_spriteFar;
            sr.color = skin.m_tintFar;
            Vector3 vec = sr.gameObject.transform.localPosition;
            vec.y = skin.m_offsetFar;
            sr.gameObject.transform.localPosition = vec;
            sr.enabled = skin.m_tintFar.a > 0.0f;
        }
        // Each gradient follows the same rule: it is hidden when its tint alpha is 0.
        m_foregroundGradient.color = skin.m_tintForegroundGradient;
        m_foregroundGradient.enabled = skin.m_tintForegroundGradient.a > 0.0f;
        m_backgroundGradient.color = skin.m_tintBackgroundGradient;
        m_backgroundGradient.enabled = skin.m_tintBackgroundGradient.a > 0.0f;

        SpinnyCar.Instance.m_camera.backgroundColor = skin.m_backgroundColor;
        SpinnyCar.Instance.m_levelMgrs[0].SetTextureTint(skin.m_tintSlopeTexture);
    }

    public void ApplyRandomSkin()
    {
        int randomIndex = Random.Range(0, this.m_skins.Length);
        // A nonnegative default index wins over the random draw, even though a random index was
        // already rolled.
        BackgroundSkin skin = this.m_skins[(m_defaultSkinIndex >= 0 ? m_defaultSkinIndex : randomIndex)];
        m_defaultSkinIndex = -1;

        if (skin == m_currentSkin)
        {
            // Shifts the pick by 1 or 2 and wraps it. For example, with 5 skins and randomIndex 4,
            // a shift of +2 gives 6%5 = 1. With a single skin the shift wraps back to that same
            // skin, which is applied again.
            randomIndex += Random.Range(0, 2) > 0 ? 1 : 2;
            skin = this.m_skins[randomIndex % this.m_skins.Length];
        }

        this.SetSkin(skin);
    }

    public void ApplySkin(int[] skinIndexes, int defaultSkinIndex)
    {
        // Draws a position in the caller's subset; the subset's values are indexes into m_skins.
        int index = Random.Range(0, skinIndexes.Length);
        int randomIndex = skinIndexes[index];
        // While the field m_defaultSkinIndex is still nonnegative, the defaultSkinIndex argument
        // is used instead of the random pick; the field is then cleared.
        BackgroundSkin skin = this.m_skins[(m_defaultSkinIndex >= 0 ? defaultSkinIndex : randomIndex)];
        m_defaultSkinIndex = -1;

        if (skin == m_currentSkin)
        {
            // The repeat-avoiding shift wraps within the subset, not within all the skins.
            index += Random.Range(0, 2) > 0 ? 1 : 2;
            skin = this.m_skins[skinIndexes[index % skinIndexes.Length]];
        }

        this.SetSkin(skin);
    }
}
