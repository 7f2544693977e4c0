/*
 * Holds a background's camera clear color and the tint applied to slope textures.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public Color m_backgroundColor = Color.white;
    public Color m_slopeTextureTint = Color.white;
}
