/*
 * Keeps a pause button reference; its Reset, Start and Update are empty.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	public GameObject m_pauseButton;
	
	public void Reset() {

	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
