/*
 * Shows the stored coin total on the attached Text each frame, and any total above m_maxValue
 * shows as m_maxValue.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CoinsText : MonoBehaviour {
	public int m_maxValue = 99999999;

	public Text MyText {
		get;
		private set;
	}
	
	void Awake() {
		MyText = GetComponent<Text>();
	}
	
	void Update() {
		if (OG.Datastore.GameDb.TotalCoins > m_maxValue) {
			MyText.text = m_maxValue.ToString();
			return;
		}
		
		MyText.text = OG.Datastore.GameDb.TotalCoins.ToString();
	}
}
