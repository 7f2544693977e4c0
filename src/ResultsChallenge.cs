using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the next reward's score target, or clears the text when there is none.
/// </summary>
public class ResultsChallenge : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		OLabel label = GetComponent<OLabel>();
		if (label == null) {
			return;
		}
		
		if (SpinnyCar.Instance == null) {
			return;
		}
		// Only m_scoreToBeat is shown, so a currency reward here would read "0m".
		if (SpinnyCar.Instance.NextReward != null) {
			label.UpdateLabel(SpinnyCar.Instance.NextReward.m_scoreToBeat + "m to unlock next");
		}
		else {
			label.UpdateLabel(string.Empty);
		}
	}
}
