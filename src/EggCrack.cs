/*
 * Holds crack sprites and sound clips for an egg, with no logic.
 */
using UnityEngine;

public class EggCrack : MonoBehaviour {
	public SpriteRenderer m_eggCrackTop;
	public SpriteRenderer m_eggCrackBottom;
	public AudioClip[] m_eggCrackSfx;
}
