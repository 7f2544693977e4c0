/*
 * Keeps a marker's balloon within two anchors that follow the player and flips it to face the
 * player. When the egg passes the marker, it plays a staggered egg-splat animation and later fades
 * out the marked UI. m_isPassed makes the splat sequence run once. Reset restores colours, cancels
 * tweens and hides splats so the marker can be reused.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreMarker : MonoBehaviour
{
	public GameObject m_followObject;
	public GameObject m_followObjectLeft;
	public Vector3 m_offset;
	public Vector3 m_offset2;
	public GameObject m_balloon;
	public bool m_isPassed;
	public GameObject[] m_eggSplats;
	public Image m_playerImage;
	public GameObject[] m_balloonDirection;
	public GameObject[] m_fadeOnDefeat;

	public void Reset()
	{
		m_isPassed = false;

		// Cancelling tweens on this object also drops delayed calls queued by LateUpdate, so a
		// splat or fade scheduled before the reset does not fire afterwards.
		LeanTween.cancel(gameObject);

		foreach (GameObject go in m_fadeOnDefeat)
		{
			LeanTween.cancel(go);
			if (go.GetComponent<Text>() != null)
			{
				go.GetComponent<Text>().color = Color.white;
			}
			if (go.GetComponent<Image>() != null)
			{
				go.GetComponent<Image>().color = Color.white;
			}
		}

		foreach (GameObject go in m_eggSplats)
		{
			LeanTween.cancel(go);
			go.SetActive(false);
		}
	}

	void LateUpdate()
	{
		Vector3 localPos = m_followObject.transform.position + m_offset;

		Vector3 localPos2 = m_followObjectLeft.transform.position + m_offset2;

		// Right of the right anchor, the balloon is pinned at that anchor's x while keeping its
		// own y. Left of the left anchor, it is pinned the same way. Otherwise it returns to the
		// marker's origin.
		if (transform.position.x > localPos.x)
		{
			localPos.y = m_balloon.transform.position.y;
			m_balloon.transform.position = localPos;
		}
		else if (transform.position.x < localPos2.x)
		{
			localPos2.y = m_balloon.transform.position.y;
			m_balloon.transform.position = localPos2;
		}
		else
		{
			m_balloon.transform.localPosition = Vector3.zero;
		}

		//balloon flipping

		if (transform.position.x >= m_playerImage.transform.position.x)
		{
			m_balloonDirection[0].SetActive(true);
			m_balloonDirection[1].SetActive(false);
		}
		else
		{
			m_balloonDirection[0].SetActive(false);
			m_balloonDirection[1].SetActive(true);
		}

		// With no splats configured, the pass check and the fade never run.
		if (m_eggSplats.Length <= 0)
		{
			return;
		}

		//egg getting splatted

		if (!m_isPassed)
		{
			// The egg counts as passing once its x reaches the marker's x.
			if (SpinnyCar.Instance.CurrentEgg.transform.position.x >= transform.position.x)
			{
				m_isPassed = true;

				for (int i = 0; i < m_eggSplats.Length; ++i)
				{
					// Copies the loop index so each delayed closure keeps its own value. The i *
					// 0.12 delay staggers them, e.g. the third splat appears at 0.24 s.
					int tempI = i;

					LeanTween.delayedCall(gameObject, i * 0.12f,
					(obj) =>
					{
						Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxEgged[1], false);

						m_eggSplats[tempI].SetActive(true);

						m_eggSplats[tempI].GetComponent<RectTransform>().localPosition = new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), 0f);

						m_eggSplats[tempI].GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, Random.Range(0, 360));

						m_eggSplats[tempI].GetComponent<Image>().color = Color.white;

						m_eggSplats[tempI].transform.localScale = Vector2.zero;
						// Each splat pops from zero to full scale in 0.1 s with overshoot easing.
						LeanTween.scale(m_eggSplats[tempI], Vector2.one, 0.1f).setEase(LeanTweenType.easeOutBack);
					});
				}

				// Three seconds after the pass, each object in m_fadeOnDefeat tweens its alpha to
				// zero over another three seconds.
				LeanTween.delayedCall(gameObject, 3f,
				(obj) =>
				{
					foreach (GameObject go in m_fadeOnDefeat)
					{
						LeanTween.alpha(go, 0f, 3f);
					}
				});
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
	}
}
