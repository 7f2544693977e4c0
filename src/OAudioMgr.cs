using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays clips through one AudioSource per clip on this object. Clips started with PlayBGM are
/// music, the rest sound effects; each group has a switch that mutes its sources.
/// </summary>
public class OAudioMgr : Singleton<OAudioMgr> {

	private Dictionary<AudioClip, AudioSource> m_sources = new Dictionary<AudioClip, AudioSource>();
	private HashSet<AudioClip> m_bgmClips = new HashSet<AudioClip>();
	private bool m_sfxEnabled = true;
	private bool m_bgmEnabled = true;

	public void PlaySFX (AudioClip clip, bool loop) {
		PlaySFX(clip, 1f, 1f, loop);
	}

	public void PlaySFX (AudioClip clip, float pitch, float volume = 1f, bool loop = false) {
		AudioSource source = GetAudioSourceForClip(clip);
		if (source == null) {
			return;
		}
		source.pitch = pitch;
		source.volume = volume;
		source.loop = loop;
		source.Play();
	}

	/// <summary>
	/// Starts the clip as music and stops any other music. Music already playing this clip goes
	/// on.
	/// </summary>
	public void PlayBGM (AudioClip clip, bool loop) {
		if (clip == null) {
			return;
		}
		m_bgmClips.Add(clip);
		foreach (KeyValuePair<AudioClip, AudioSource> pair in m_sources) {
			if (pair.Key != clip && m_bgmClips.Contains(pair.Key) && pair.Value != null) {
				pair.Value.Stop();
			}
		}
		AudioSource source = GetAudioSourceForClip(clip);
		source.mute = !m_bgmEnabled;
		source.loop = loop;
		if (!source.isPlaying) {
			source.pitch = 1f;
			source.volume = 1f;
			source.Play();
		}
	}

	public void SetEnabledSFX (bool enabled) {
		m_sfxEnabled = enabled;
		UpdateMute();
	}

	public void SetEnabledBGM (bool enabled) {
		m_bgmEnabled = enabled;
		UpdateMute();
	}

	/// <summary>
	/// The clip's source, made on first use; null for no clip.
	/// </summary>
	public AudioSource GetAudioSourceForClip (AudioClip clip) {
		if (clip == null) {
			return null;
		}
		AudioSource source;
		if (!m_sources.TryGetValue(clip, out source) || source == null) {
			source = gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			source.mute = !IsEnabled(clip);
			m_sources[clip] = source;
		}
		return source;
	}

	/// <summary>
	/// Pauses every playing source; Resume continues a clip where it stopped.
	/// </summary>
	public void PauseAll () {
		foreach (AudioSource source in m_sources.Values) {
			if (source != null && source.isPlaying) {
				source.Pause();
			}
		}
	}

	public void Resume (AudioClip clip) {
		AudioSource source = FindSource(clip);
		if (source != null) {
			source.UnPause();
		}
	}

	public void Stop (AudioClip clip) {
		AudioSource source = FindSource(clip);
		if (source != null) {
			source.Stop();
		}
	}

	private AudioSource FindSource (AudioClip clip) {
		AudioSource source = null;
		if (clip != null) {
			m_sources.TryGetValue(clip, out source);
		}
		return source;
	}

	private bool IsEnabled (AudioClip clip) {
		return m_bgmClips.Contains(clip) ? m_bgmEnabled : m_sfxEnabled;
	}

	private void UpdateMute () {
		foreach (KeyValuePair<AudioClip, AudioSource> pair in m_sources) {
			if (pair.Value != null) {
				pair.Value.mute = !IsEnabled(pair.Key);
			}
		}
	}
}
