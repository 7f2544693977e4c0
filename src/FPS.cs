/*
 * Draws a frame-time readout. Update keeps a smoothed frame time that moves 10% toward each new
 * delta. OnGUI shows it as ms and fps and logs fps into a 20-slot ring buffer. After 2 seconds,
 * once the buffer has filled, it tracks the lowest 20-sample average. That value starts at 60, so
 * it only ever shows 60 or less.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
	private float m_lowestFPS = 60;
	private float m_timer = 0;
	float deltaTime = 0.0f;
	
	private int m_counter = 0;
	private float[] m_FPS = new float[20];
	private bool m_start_detect = false;
	private bool m_filldata = false;

	void Start () {
		m_timer = Time.time;
	}
	
	void Update () {
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		if (Time.time - m_timer > 2) {
			m_start_detect = true;
		}
	}
	
	void OnGUI () {
		int width = Screen.width, height = Screen.height;
		
		GUIStyle style = new GUIStyle();
		
		Rect rect = new Rect(0, 0, width, height * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = height * 4 / 100;
		style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		
		float ms = deltaTime * 1000.0f;
		// For example, a smoothed delta of 0.02 s shows 20.0 ms and 50 fps.
		float fps = 1.0f / deltaTime;

		m_FPS[m_counter] = fps;
		m_counter++;
		if (m_counter == m_FPS.Length) {
			m_counter = 0;
			m_filldata = true;
		}

		if (m_start_detect && m_filldata) {
			if (m_lowestFPS > getAverageFPS()) {
				m_lowestFPS = getAverageFPS();
			}
		}

		string text = string.Format("{0:0.0} ms ({1:0.} fps, lowest: {2:0.})", ms, fps, m_lowestFPS);
		GUI.Label(rect, text, style);
	}
	
	float getAverageFPS() {
		float sum = 0;
		
		for (int i = 0; i < m_FPS.Length; ++i) {
			sum += m_FPS[i];
		}
		return sum / m_FPS.Length;
	}
}
