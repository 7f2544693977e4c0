using UnityEngine;

/// <summary>
/// Measures the average frame rate between BeginRecording and StopRecording, on unscaled time so
/// a pause does not count. The on-screen display is the FPS component on this object.
/// </summary>
public class OGFpsRecorder : Singleton<OGFpsRecorder> {

	public bool LogEnabled { get; set; }

	private bool m_isRecording;
	private int m_frames;
	private float m_seconds;

	void Update () {
		if (m_isRecording) {
			m_frames++;
			m_seconds += Time.unscaledDeltaTime;
		}
	}

	public void BeginRecording () {
		m_isRecording = true;
		m_frames = 0;
		m_seconds = 0f;
		if (LogEnabled) {
			Debug.Log("OGFpsRecorder :: Recording");
		}
	}

	/// <summary>
	/// Logs the average fps of the frames recorded since BeginRecording. Does nothing when not
	/// recording.
	/// </summary>
	public void StopRecording () {
		if (!m_isRecording) {
			return;
		}
		m_isRecording = false;
		float averageFps = m_seconds > 0f ? m_frames / m_seconds : 0f;
		Debug.Log(string.Format("OGFpsRecorder :: Average {0:0.0} fps over {1} frames", averageFps, m_frames));
	}

	public void EnableOnScreenDisplay (bool enabled) {
		FPS fps = GetComponent<FPS>();
		if (fps == null && enabled) {
			fps = gameObject.AddComponent<FPS>();
		}
		if (fps != null) {
			fps.enabled = enabled;
		}
	}
}
