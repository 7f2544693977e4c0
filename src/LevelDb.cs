/*
 * A per-level record of unlock state and score history for XML serialization. XmlSerializer skips
 * the fields marked XmlIgnore, so after loading, the requirement id is empty and the required
 * score is 0.
 */
using UnityEngine;
using System.Xml.Serialization;

public class LevelDb {
	
	[XmlIgnore]
	const int UnsetDefaultValue = 0;
	
	public string m_id = "LEVEL_NULL";
	public bool m_isUnlocked;
	public bool m_isNew = true;
	public int m_highscore;
	public int m_numOfNewHighscores;
	public int m_lastScore;
	public int m_lastHighscore;
	public int m_secondLastHighscore;
	public bool m_lastIsNewHighscore;

	[XmlIgnore]
	public string m_requireLevelId = string.Empty;
	[XmlIgnore]
	public int m_requireLevelScore = UnsetDefaultValue;

	/// <summary>
	/// XmlSerializer needs this parameterless constructor to create instances when loading.
	/// </summary>
	public LevelDb() {
		
	}
	
	public LevelDb(string id,
	               bool isUnlocked = false,
	               bool isNew = true,
	               string requireLevelId = "",
	               int requireLevelScore = 0) {
		m_id = id;
		m_requireLevelId = requireLevelId;
		m_requireLevelScore = requireLevelScore;
		m_isUnlocked = isUnlocked;
		m_isNew = isNew;
	}
	
	/// <summary>
	/// New bests are judged against m_lastHighscore, and an equal score does not count. Example:
	/// with a best of 100, a score of 150 moves 100 into m_secondLastHighscore, sets both highscore
	/// fields to 150, adds one to the count and posts 150 to Facebook. A later 120 only updates
	/// m_lastScore and clears the flag.
	/// </summary>
	public void SetScore(int score) {
		m_lastScore = score;
		
		if (score > m_lastHighscore) {
			m_secondLastHighscore = m_lastHighscore;
			m_lastHighscore = score;
			m_highscore = score;
			m_lastIsNewHighscore = true;
			m_numOfNewHighscores++;
			OG.Facebook.ScorePostMe(score);
		} else {
			m_lastIsNewHighscore = false;
		}
	}
	
	/// <summary>
	/// Writes all six score fields as given, with no comparison and no posting.
	/// </summary>
	public void OverrideHighscore(int highscore, int numOfNewHighscores, int lastScore, int lastHighscore, int secondLastHighscore, bool lastIsNewHighscore) {
		m_highscore = highscore;
		m_numOfNewHighscores = numOfNewHighscores;
		m_lastScore = lastScore;
		m_lastHighscore = lastHighscore;
		m_secondLastHighscore = secondLastHighscore;
		m_lastIsNewHighscore = lastIsNewHighscore;
	}
}
