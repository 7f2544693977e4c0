/*
 * Plays the egg riding on the car: it stays kinematic until a delayed StartGame turns physics on,
 * then reacts to collisions. When it touches a platform-tagged object, it cracks: it plays a
 * skin-aware crack sound, spawns a cracked-egg object and sparks, hides itself, and after a delay
 * ends the game and shows the results scene. Any other hard enough hit plays a bump sound and
 * sparks, rate-limited by a short cooldown flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Box : MonoBehaviour
{
	public bool isGameStart;
	public bool IsAlive {
		get; 
		private set;
	}

	public bool IsCanPause {
		get {
			return IsAlive && isGameStart;
		}
	}

	/// <summary>
	/// Static, so one cracked-egg object is shared by every Box; Reset destroys whichever one
	/// exists.
	/// </summary>
	static GameObject m_crackedEgg = null;

	public float m_activateDelay;
	public Sprite m_defaultSprite;
	public SpriteRenderer m_sprite;
	public GameObject m_centerOfMass;

	/// <summary>
	/// Revives the egg and removes a leftover cracked egg. It also sets the body's centre of mass
	/// from the marker object's local position.
	/// </summary>
	public void Reset()
	{
		IsAlive = true;
		if (m_crackedEgg) Destroy(m_crackedEgg);
		m_crackedEgg = null;

		GetComponent<Rigidbody2D>().centerOfMass = m_centerOfMass.transform.localPosition;
	}

	// Use this for initialization
	public void Start () {
	}

	/// <summary>
	/// After m_activateDelay seconds, physics takes over the egg, IsCanPause can become true, and
	/// the sprite moves to layer 0.
	/// </summary>
	public void StartGame() {
		LeanTween
			.delayedCall(m_activateDelay, (obj) => {
				GetComponent<Rigidbody2D>().isKinematic = false;
				isGameStart = true;
				m_sprite.gameObject.layer = 0;
			});
	}

	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate()
	{
	}

	/// <summary>
	/// Cooldown gate for bump sounds: cleared on a bump and set again 0.15 s later, so bumps in
	/// between stay silent.
	/// </summary>
	bool isAllowBumpSfx = true;

	void OnCollisionEnter2D(Collision2D col)
	{
		// Checking IsAlive first keeps further platform contacts from cracking the egg twice
		// before the object is disabled.
		if (col.gameObject.tag == "spinnycar-platform") {
			if (!IsAlive) return;
			// A skin with a non-empty crack sound list replaces the global crack sounds; one clip
			// is picked at random from whichever list applies.
			if (SpinnyCar.Instance.CurrentSkin.m_overrideEggCrackSfx != null && SpinnyCar.Instance.CurrentSkin.m_overrideEggCrackSfx.Length > 0) {
				Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.CurrentSkin.m_overrideEggCrackSfx[UnityEngine.Random.Range(0, SpinnyCar.Instance.CurrentSkin.m_overrideEggCrackSfx.Length)], false);
			} else {
				Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxEggCrack[UnityEngine.Random.Range(0, SpinnyCar.Instance.m_sfxEggCrack.Length)], false);
			}

			IsAlive = false;
			m_crackedEgg = UnityEngine.Object.Instantiate(SpinnyCar.Instance.m_prefabCrackedEgg);

			EggCrack eggCrack = m_crackedEgg.GetComponent<EggCrack>();
			if (SpinnyCar.Instance.CurrentSkin.m_eggCrackTopSprite != null) 
				eggCrack.m_eggCrackTop.sprite = SpinnyCar.Instance.CurrentSkin.m_eggCrackTopSprite;
			else
				eggCrack.m_eggCrackTop.sprite = SpinnyCar.Instance.m_defaultEggCrackTopSprite;
			if (SpinnyCar.Instance.CurrentSkin.m_eggCrackBottomSprite != null) 
				eggCrack.m_eggCrackBottom.sprite = SpinnyCar.Instance.CurrentSkin.m_eggCrackBottomSprite;
			else
				eggCrack.m_eggCrackBottom.sprite = SpinnyCar.Instance.m_defaultEggCrackBottomSprite;

			m_crackedEgg.transform.position = gameObject.transform.position;
			m_crackedEgg.SetActive(true);

			foreach (ContactPoint2D cp in col.contacts) {
				var spark = SpinnyCar.Instance.m_poolEggBreakParticle.GetInstance();
				spark.transform.position = cp.point;
				spark.SetActive(true);
			}

			// The egg hides at once, while the game end, screenshot and results screen wait 1.75
			// s.
			gameObject.SetActive(false);
			LeanTween
				.delayedCall(1.75f, (obj) => {
					OG.EngineDmz.GameScene_OnGameEnd();

					OG.NativeHelper.TakeScreenshot();
					Singleton<SceneMgr>.Instance.ShowSceneSolo<ResultsScene>();
				});
		}
		else {
			if (IsAlive == false) return;

			// Contacts slower than 1.5 units/s, or arriving during the cooldown, make no sound or
			// sparks.
			if (col.relativeVelocity.magnitude < 1.5f || isAllowBumpSfx == false)
				return;
			
			Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxEggBump, 1f, 1f, false);

			foreach (ContactPoint2D cp in col.contacts) {
				var spark = SpinnyCar.Instance.m_poolEggBumpParticle.GetInstance();
				spark.transform.position = cp.point;
				spark.SetActive(true);
			}

			isAllowBumpSfx = false;
			LeanTween
				.delayedCall(0.15f, (obj) => {
					isAllowBumpSfx = true;
				});
		}
	}
}
