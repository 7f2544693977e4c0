// Stand-in for the engine (UnityEngine): audio as data. Nothing is heard; an AudioSource keeps its
// clip, loop, pitch, volume and mute, and counts as playing from Play until Stop, or until a clip
// that does not loop has run its length (on unscaled time, as sound ignores Time.timeScale).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		[SerializeField] float m_length;

		/// <summary>
		/// Length in seconds.
		/// </summary>
		public float length
		{
			get { return m_length; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_clip;
		[SerializeField] bool m_loop;
		[SerializeField] float m_pitch = 1f;
		[SerializeField] float m_volume = 1f;
		[SerializeField] bool m_mute;

		[NonSerialized] bool m_playing;
		[NonSerialized] bool m_paused;
		[NonSerialized] float m_time;          // seconds into the clip when last sampled
		[NonSerialized] float m_sampledAt;     // unscaled time of that sample

		public AudioClip clip
		{
			get { return m_clip; }
			set { m_clip = value; }
		}

		public bool loop
		{
			get { return m_loop; }
			set { m_loop = value; }
		}

		public float pitch
		{
			get { return m_pitch; }
			set { Sample(); m_pitch = value; }
		}

		public float volume
		{
			get { return m_volume; }
			set { m_volume = Mathf.Clamp(value, 0f, 1f); }
		}

		public bool mute
		{
			get { return m_mute; }
			set { m_mute = value; }
		}

		public bool isPlaying
		{
			get
			{
				Sample();
				return m_playing;
			}
		}

		public void Play()
		{
			if (m_clip == null)
			{
				return;
			}
			m_playing = true;
			m_paused = false;
			m_time = 0f;
			m_sampledAt = Time.unscaledTime;
		}

		public void Stop()
		{
			m_playing = false;
			m_paused = false;
			m_time = 0f;
		}

		public void Pause()
		{
			Sample();
			if (m_playing)
			{
				m_playing = false;
				m_paused = true;
			}
		}

		public void UnPause()
		{
			if (m_paused)
			{
				m_paused = false;
				m_playing = true;
				m_sampledAt = Time.unscaledTime;
			}
		}

		/// <summary>
		/// Advances the play head to now; a clip that does not loop stops at its end.
		/// </summary>
		void Sample()
		{
			float now = Time.unscaledTime;
			if (m_playing && m_clip != null)
			{
				m_time += Math.Max(0f, now - m_sampledAt) * Math.Abs(m_pitch);
				float length = m_clip.length;
				if (m_time >= length)
				{
					if (m_loop)
					{
						m_time = length > 0f ? m_time % length : 0f;
					}
					else
					{
						m_playing = false;
						m_time = 0f;
					}
				}
			}
			m_sampledAt = now;
		}
	}
}
