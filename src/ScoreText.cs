/*
 * Shows SpinnyCar's current score as text every frame, appending "m" when m_showUnits is set, and
 * does nothing until the scene singleton exists.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ScoreText : MonoBehaviour
{
	public bool m_showUnits = true;

	void Update()
	{
		Text text = GetComponent<Text>();

		if (text == null)
		{
			return;
		}

		if (SpinnyCar.Instance == null)
		{
			return;
		}

		string val = SpinnyCar.Instance.Score + (m_showUnits ? "m" : string.Empty);

		text.text = val;
	}
}
