/*
 * Each frame while the egg is alive, turns its horizontal travel from m_scoreStart into an integer
 * score, writes it to SpinnyCar and plays a sound when the score rises.
 */
using UnityEngine;

public class ScoreTracker : MonoBehaviour
{
	public float m_scoreStart;
	public float m_scoreUnits;
	public float m_scoreScale;

	float m_timeLastScoreUpdate;

	public void Reset()
	{
		m_timeLastScoreUpdate = 0f;
	}

	public void Start()
	{

	}

	void Update()
	{
		if (!GetComponent<BaseEgg>().IsAlive)
		{
			return;
		}

		// Example: x 130, start 30, units 10 and both tuner scales 1 give mileage 10.
		float mileage = ((gameObject.transform.position.x - m_scoreStart) / (m_scoreUnits * OG.Datastore.GameDb.tunerSlopeScaleX)) * OG.Datastore.GameDb.tunerMileageScale;

		if (mileage < 0f)
		{
			mileage = 0f;
		}

		int score = (int)Mathf.Floor(mileage);

		if (score > SpinnyCar.Instance.Score)
		{
			// Pitch rises to 1.1 when the previous score plus one is a multiple of ten, e.g. when
			// leaving score 9.
			if ((SpinnyCar.Instance.Score + 1) % 10 == 0)
			{
				Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxScoreUp, 1.1f, 1f, false);
			}
			else
			{
				Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxScoreUp, 1f, 1f, false);
			}

			m_timeLastScoreUpdate = Time.time;
		}

		// Written every frame, so the score also drops if the egg moves back toward the start.
		SpinnyCar.Instance.Score = score;
	}
}
