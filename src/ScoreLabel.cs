using UnityEngine;

/// <summary>
/// Shows the current score, with "m" added when m_showUnits is set.
/// </summary>
public class ScoreLabel : MonoBehaviour {
	public bool m_showUnits = true;
	
	public void Reset () {
	
	}
	
	// Use this for initialization
	public void Start () {
	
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

		// This is for only integers.
		string labelText = SpinnyCar.Instance.Score + (m_showUnits ? "m" : string.Empty);

		label.UpdateLabel(labelText);
	}
}
