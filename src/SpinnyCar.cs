/*
 * Scene singleton that owns session state: coins, score and audio settings are read and written
 * straight through the saved game database. Reset tears down and respawns the selected car and
 * egg, resets level generators, background and road, and starts the theme music. Selection chains:
 * the active car name picks the car prefab, whose theme picks the egg. It also looks up and buys
 * rewards, and takes screenshots in two steps: TakeScreenshot renders and flags an image, and
 * WriteScreenshot saves it as PNG.
 */
using UnityEngine;
using System.Collections;
using static OG;
using System.Collections.Generic;
using System.Linq;

public class SpinnyCar : OGameScene
{
	/// <summary>
	/// Set by the first Awake; later instances destroy themselves, and Instance stays null until
	/// then.
	/// </summary>
	private static SpinnyCar m_instance = null;

	// ============================================

	public static SpinnyCar Instance { get { return m_instance; } }

	// ============================================

	public int Coins
	{
		get
		{
			return Datastore.GameDb.TotalCoins;
		}
		set
		{
			// The setter assigns no coin total itself; it records the difference against
			// TotalCoins as earned or spent. Going from 100 to 105 adds 5 to both earned tallies
			// and 1 to GameCoinsCollected.
			if (value >= Datastore.GameDb.TotalCoins)
			{
				int difference = value - Datastore.GameDb.TotalCoins;
				Datastore.GameDb.totalCoinsEarned += difference;
				SessionCoinsCollected += difference;
				// Counts setter calls with a non-negative change, not coin value, so a doubled
				// coin still adds one.
				GameCoinsCollected ++;
			}
			else
			{
				Datastore.GameDb.totalCoinsSpent += Datastore.GameDb.TotalCoins - value;
			}
		}
	}

	public bool IsResultShare { get; set; }

	public int CoinsEarned { get; set; }

	public int Score
	{
		get
		{
			return Datastore.GameDb.sessionScore;
		}
		set
		{
			Datastore.GameDb.sessionScore = value;
		}
	}

	public bool SfxEnabled
	{
		get
		{
			return Datastore.GameDb.soundEnabled;
		}
		set
		{
			Datastore.GameDb.soundEnabled = value;
			// Saves to disk before updating the audio manager, so the setting persists.
			SaveDB();

			Singleton<OAudioMgr>.Instance.SetEnabledSFX(value);
		}
	}

	public bool BgmEnabled
	{
		get
		{
			return Datastore.GameDb.musicEnabled;
		}
		set
		{
			Datastore.GameDb.musicEnabled = value;
			SaveDB();

			Singleton<OAudioMgr>.Instance.SetEnabledBGM(value);
		}
	}

	public CarSkin CurrentSkin { get { return null; } }

	public float CoinTunerReferenceTimeInSeconds { get; private set; }

	public int GameCoinsCollected { get; set; }
	public int SessionCoinsCollected { get; set; }

	public float CoinsCollectedPerMinute
	{
		get
		{
			// Example: with 33 session coins and a reference time of 60 s, the rate is 33 per
			// minute.
			return SessionCoinsCollected / (CoinTunerReferenceTimeInSeconds / 60f);
		}
	}

	public float CoinCollectionRateRatio
	{
		get
		{
			// Normalises against 66 coins per minute, or 132 when coins are doubled, so 66 per
			// minute without the powerup gives 1.
			return Singleton<DoubleCoinsMgr>.Instance.IsPowerupEnabled ? (CoinsCollectedPerMinute / 132f) : (CoinsCollectedPerMinute / 66f);
		}
	}

	public BaseCar CurrentCar { get; private set; }
	public BaseEgg CurrentEgg { get; private set; }

	public CarTheme DefaultCarTheme;

	public CarTheme CurrentCarTheme
	{
		get
		{
			// CurrentTheme is null when no theme has the active car's name.
			return SelectedCarPrefab.CurrentTheme == null ? DefaultCarTheme : SelectedCarPrefab.CurrentTheme;
		}
	}

	public BaseCar SelectedCarPrefab
	{
		get
		{
			foreach (BaseCar car in m_cars)
			{
				// Substring match: the first prefab whose name occurs in activeCar is selected.
				if (Datastore.GameDb.activeCar.Contains(car.gameObject.name))
				{
					return car;
				}
			}

			// With no match, the stored active car is reset to the first prefab's name; this
			// requires m_cars to be non-empty.
			Datastore.GameDb.activeCar = m_cars[0].name;
			return m_cars[0];
		}
	}

	public BaseEgg SelectedEggPrefab
	{
		get
		{
			foreach (BaseEgg egg in m_eggs)
			{
				// Returns the first egg prefab whose name occurs in the theme's egg skin, or null
				// when none does.
				if (CurrentCarTheme.EggSkin.Contains(egg.name))
				{
					return egg;
				}
			}

			return null;
		}
	}

	public Reward[] m_rewards { get { return OGKey.CarRewards; } }

	public BaseCar[] m_cars;
	public BaseEgg[] m_eggs;
	public bool EggLockEnable { get; set; }
	// ============================================
	// Audio

	public AudioClip m_sfxScoreUp;
	public AudioClip m_sfxEggBump;
	public AudioClip m_sfxEngine;
	public AudioClip m_sfxResults;
	public AudioClip m_sfxResultsNormal;
	public AudioClip m_sfxResultsPrize;
	public AudioClip m_sfxCoin;
	public AudioClip m_sfxBuyFailed;
	public AudioClip m_sfxBuySuccess;

	public AudioClip[] m_sfxEggCrack;
	public AudioClip[] m_sfxEgged;

	// ============================================
	// Level

	public ChunkLevelGenerator[] m_levelMgrs;

	// ============================================
	// Prefabs

	public GameObject m_prefabCrackedEgg;
	public GameObject m_carDummy;

	// ============================================
	// Other

	public GameObject m_transition;

	public GameObject m_roadStart;

	public GameObjectPool m_poolEggBumpParticle;
	public GameObjectPool m_poolEggBreakParticle;

	public GameObjectPool m_poolCoin;
	// ============================================
	// Vfx

	public Camera m_camera;
	public Camera m_cameraUi;
	// ============================================
	// UI

	public ShakeCurrency m_coinHud;
	public ShakeCurrency m_highscoreHud;

	public ShakeCurrencyAnimation m_coinHudShakeCurrency;
	public ShakeCurrencyAnimation m_highscoreHudShakeCurrency;

	// ============================================
	// Background

	public BackgroundSkinManager m_backgroundSkinMgr;
	public BackgroundMgr m_backgroundMgr;

	// ============================================
	// Egg Sprites

	public Sprite m_defaultEggCrackTopSprite;
	public Sprite m_defaultEggCrackBottomSprite;

	// ============================================
	// UI

	public CanvasGroup[] m_ingameTitleCanvasGroups;

	public DoubleCoinsBannerOverlay m_doubleCoinsBannerOverlay;

	// ============================================

	public void SaveDB()
	{
		Datastore.SaveGameDbToDisk();
	}

	// ============================================

	public void FadeoutTransition()
	{
		OAnimation.PlayAnimationsInChildren(Instance.m_transition, "fadeout");
	}

	public void ResetCurrentLevel()
	{
		Singleton<SceneMgr>.Instance.ShowSceneSolo<HomeScene>();
	}

	public void OnSelectLevel(string levelId)
	{
		ResetCurrentLevel();
	}
	/// <summary>
	/// Order matters: counters and camera reset first, then the old car and egg are destroyed and
	/// new ones spawned from the current selection, then level, background, road and music.
	/// </summary>
	public void Reset()
	{
		GameCoinsCollected = 0;

		Instance.m_camera.orthographicSize = 7.5f;

		Instance.m_camera.transform.localPosition = new Vector3(33f, -4.62f, 0f);
		m_camera.transform.localEulerAngles = Vector3.zero;

		Score = 0;
		CoinsEarned = 0;

		foreach (CanvasGroup canvasGroup in m_ingameTitleCanvasGroups)
		{
			canvasGroup.gameObject.GetComponent<OAlphaAnimation>().ResetAnimation();
		}

		// Destroy removes the object later in the frame; the reference is cleared now so the new
		// car can be assigned.
		if (CurrentCar != null)
		{
			Destroy(CurrentCar.gameObject);
			CurrentCar = null;
		}

		if (CurrentEgg != null)
		{
			Destroy(CurrentEgg.gameObject);
			CurrentEgg = null;
		}

		// Spawns from the prefab selected now, so a car set through SetActiveCar takes effect at
		// the next Reset.
		CurrentCar = Instantiate<BaseCar>(SelectedCarPrefab);
		CurrentCar.gameObject.SetActive(true);
		// Activating first ensures Awake has run, so MySpriteSwapper is set before the skin is
		// applied.
		CurrentCar.OnInstantiate();

		CurrentEgg = Instantiate<BaseEgg>(SelectedEggPrefab);
		CurrentEgg.gameObject.SetActive(true);
		CurrentEgg.OnInstantiate();

		foreach (ChunkLevelGenerator levelMgr in m_levelMgrs)
		{
			levelMgr.Reset();
		}

		// Each generator is reset and then activated.
		for (int i = 0; i < m_levelMgrs.Length; ++i)
		{
			m_levelMgrs[i].Reset();
			m_levelMgrs[i].gameObject.SetActive(true);
		}

		m_backgroundMgr.ApplyBackground();

		m_roadStart.GetComponent<RoadSkin>().SetSkin("LEVEL_ORIGINAL");

		m_roadStart.transform.position = new Vector3(16.5f, -4.7f, 0f);

		// Music comes from the current theme, falling back to the default theme's clip.
		Singleton<OAudioMgr>.Instance.PlayBGM(CurrentCarTheme.Bgm, true);
	}

	public override void Awake()
	{
		// A duplicate scene instance destroys itself before base Awake runs, leaving the first as
		// Instance.
		if(m_instance != null)
		{
			Destroy(gameObject);
			return;
		}
		
		m_instance = this;
		
		base.Awake();

		CurrentCar = null;
		CurrentEgg = null;

		// Starting the clock at 30 s means the per-minute rate never divides by zero. Early coins
		// are averaged over at least half a minute, e.g. 5 coins after 1 s gives 5/(31/60) ≈ 9.7.
		CoinTunerReferenceTimeInSeconds = 30f;

		SessionCoinsCollected = 0;
	}

	public void Start ()
	{
		// Game touches are turned off while a cross-sell popup is shown and turned back on when
		// either of its buttons is clicked.
		CrossSell.onAdPopupDelegate += Singleton<OGEngineDmz>.Instance.DisableAllGameTouches;
		CrossSell.onCrossButtonClickedDelegate += Singleton<OGEngineDmz>.Instance.EnableAllGameTouches;
		CrossSell.onTickButtonClickedDelegate += Singleton<OGEngineDmz>.Instance.EnableAllGameTouches;

		Singleton<OAudioMgr>.Instance.SetEnabledBGM(BgmEnabled);
		Singleton<OAudioMgr>.Instance.SetEnabledSFX(SfxEnabled);

		// Matches the screenshot camera and its render texture to the screen size before any
		// screenshot is rendered.
		m_screenshotCamera.aspect = (float)Screen.width / (float)Screen.height;
		m_screenshotCamera.targetTexture.width = Screen.width;
		m_screenshotCamera.targetTexture.height = Screen.height;

		Singleton<SceneMgr>.Instance.ShowSceneSolo<HomeScene>();
	}

	void Update ()
	{
		// Accumulates from Awake for the whole session; the coin-rate clock has no other reset.
		CoinTunerReferenceTimeInSeconds += Time.deltaTime;
	}

	public void SetActiveCar(string name)
	{
		// Only the stored name changes; the car in play changes on the next Reset.
		Datastore.GameDb.activeCar = name;
		SaveDB();
	}

	/// <summary>
	/// Linear search over m_rewards; returns null for an unknown id.
	/// </summary>
	public Reward GetReward(string rewardId)
	{
		foreach (Reward reward in Instance.m_rewards)
		{
			if (reward.m_rewardId == rewardId)
			{
				return reward;
			}
		}

		return null;
	}

	public bool IsUnlocked(string rewardId)
	{
		foreach (Reward reward in Instance.m_rewards)
		{
			if (reward.m_rewardId == rewardId)
			{
				return reward.IsUnlocked;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns false when coins are short. Otherwise it deducts the price through the Coins setter,
	/// which records spending, then appends the id to the space-separated unlock string and records
	/// analytics and last-purchase stats.
	/// </summary>
	public bool BuyCar(string rewardId)
	{
		Reward reward = GetReward(rewardId);

		if (Coins >= reward.m_price)
		{
			Coins -= reward.m_price;

			Datastore.GameDb.unlockedRewards += rewardId + " ";

			OG.EngineDmz.OGAnalytics_CharShop_AfterBuyingCharacter(reward.m_price, reward.m_rewardId);
			Datastore.GameDb.lastCoinsSpent = reward.m_price;
			Datastore.GameDb.totalCharactersBuy ++;

			// Records the bought reward's index in m_rewards; if an id repeats, the last index
			// wins.
			int counter = 0;
			foreach (Reward r in Instance.m_rewards)
			{
				if (r.m_rewardId == rewardId)
				{
					Datastore.GameDb.lastCharacterIdBought = counter;
				}
				counter ++;
			}

			return true;
		}

		return false;
	}

	public void PlayButtonSfx()
	{
		Singleton<OAudioMgr>.Instance.PlaySFX(Singleton<OGameMgr>.Instance.BUTTON_CLICK_SFX, false);
	}




	public Reward NextReward
	{
		get
		{
			Reward nextReward = null;

			foreach (Reward reward in Instance.m_rewards)
			{
				// Picks the locked score-gated reward with the lowest score to beat; ties keep the
				// earlier one, and the result is null when all are unlocked.
				if (reward.m_rewardType == RewardType.LOCK_SCORE && !reward.IsUnlocked)
				{
					if (nextReward == null || reward.m_scoreToBeat < nextReward.m_scoreToBeat)
					{
						nextReward = reward;
					}
				}
			}

			return nextReward;
		}
	}





	public Camera m_screenshotCamera;

	public void TakeScreenshot()
	{
		StartCoroutine(TakeScreenshotCoroutine());
	}

	private IEnumerator TakeScreenshotCoroutine()
	{
		// Renders after the frame's normal drawing has finished.
		yield return new WaitForEndOfFrame();

		m_screenshotCamera.Render();

		// Tells WriteScreenshot there is a rendered image to save.
		m_mustWriteScreenshot = true;
	}

	private bool m_mustWriteScreenshot;
	private bool m_isWritingScreenshot;

	/// <summary>
	/// Returns without calling onComplete while a write is already running; with nothing rendered,
	/// it completes at once.
	/// </summary>
	public void WriteScreenshot(System.Action onComplete)
	{
		if (m_isWritingScreenshot)
		{
			return;
		}

		if (!m_mustWriteScreenshot)
		{
			if (onComplete != null)
			{
				onComplete();
			}

			return;
		}

		m_isWritingScreenshot = true;

		StartCoroutine(WriteScreenshotCoroutine(onComplete));
	}

	private IEnumerator WriteScreenshotCoroutine(System.Action onComplete)
	{
		yield return new WaitForEndOfFrame();
	
		// ReadPixels reads from RenderTexture.active, which is why the target texture is made
		// active first.
		RenderTexture rt = m_screenshotCamera.targetTexture;

		RenderTexture.active = rt;
		
		Texture2D tex = new Texture2D(rt.width, rt.height);
		tex.ReadPixels (new Rect (0, 0, rt.width, rt.height), 0, 0);
		tex.Apply();

		Color32[] colors = tex.GetPixels32();
		// Forces every pixel opaque so the PNG has no transparent areas left from the camera's
		// alpha.
		for (int i = 0; i < colors.Length; ++i)
		{
			colors[i].a = 255;  
		}
		tex.SetPixels32(colors);

		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);

		// Each write overwrites the same file under persistentDataPath.
		string screenshotFilePath = Application.persistentDataPath + "/Screenshot.png";
		System.IO.File.WriteAllBytes(screenshotFilePath, bytes);

		// Flags are cleared only after the file is written, so calls made during the write are
		// ignored.
		m_mustWriteScreenshot = false;
		m_isWritingScreenshot = false;

		if (onComplete != null)
		{
			onComplete();
		}
	}
}
