/*
 * Writes the stored high score into the attached Text each frame, with the prefix and suffix
 * around it, so 120 shows "BEST : 120m". Scores above m_maxValue show as m_maxValue.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class HighscoreText : MonoBehaviour {
	public string m_textPrefix = "BEST : ";
	public string m_textSuffix = "m";
	public int m_maxValue = 99999999;

	public Text MyText {
		get;
		private set;
	}
	
	void Awake() {
		MyText = GetComponent<Text>();
	}
	
	void Update() {
		if (OG.Datastore.GameDb.highscore > m_maxValue) {
			MyText.text = m_textPrefix + m_maxValue + m_textSuffix;
			return;
		}

		MyText.text = m_textPrefix + OG.Datastore.GameDb.highscore + m_textSuffix;
	}
}
