/*
 * Shows the roadblock once the car is more than 20 units past this object while the egg is alive,
 * and keeps it shown after that. Until then it stays hidden. Reset, which also runs on enable,
 * clears the passed state.
 */
using UnityEngine;

public class Roadblock : MonoBehaviour {
	public GameObject m_roadblock;
	private bool m_isPassed;
	
	public void Reset() {
		m_isPassed = false;
	}
	
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable() {
		Reset();
	}

	void Update () {

		if (SpinnyCar.Instance.CurrentEgg.IsAlive) {
			if (SpinnyCar.Instance.CurrentCar.transform.position.x - gameObject.transform.position.x > 10 * 2) {
				m_isPassed = true;
				m_roadblock.SetActive(true);
				return;
			}
		}
		
		if (!m_isPassed) {
			m_roadblock.SetActive(false);
		}
	}
}
