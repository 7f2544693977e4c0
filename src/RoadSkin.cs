/*
 * Activates only the skin whose object name equals the level id; with no match, every skin is off.
 */
using UnityEngine;

public class RoadSkin : MonoBehaviour {
	public GameObject[] m_skins;
	public SpriteRenderer[] m_textures;

	public void SetSkin(string levelId) {
		foreach (GameObject skin in m_skins) {
			skin.SetActive(skin.name == levelId);
		}
	}
}
