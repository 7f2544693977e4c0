// The host's part: builds the first scene's objects as the engine would load them from the
// scene file and prefabs, with the fields the scripts read, then activates it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Parent of every template made by Prefab. Root leaves it inactive and the final loop in Build
	/// never activates it, so the templates stay inactive in the hierarchy and their scripts' Awake
	/// and Start do not run on them. Prefab reads this field, so it has to be set before the first
	/// Prefab call.
	/// </summary>
	static GameObject s_prefabs;

	/// <summary>Builds the scene under inactive roots, then activates OGRoot first, so the
	/// services start before any other Awake or Start.</summary>
	public static void Build()
	{
		// Roots are activated in the order they are added here: Prefabs, OGRoot, the three
		// cameras, the scene roots, SceneMgr, the two overlays and then SpinnyCar.
		var roots = new List<GameObject>();
		s_prefabs = Root("Prefabs", roots);

		var ogRoot = Root("OGRoot", roots);
		ogRoot.AddComponent<OGRoot>();

		// Cameras
		var camera = Camera("MainCamera", roots, true);
		// Only the main camera gets the MainCamera tag. Otherwise the UI and screenshot cameras
		// are built the same way, orthographic with size 7.5.
		var cameraUi = Camera("UICamera", roots, false);
		var screenshotCamera = Camera("ScreenshotCamera", roots, false);
		// The render texture takes the screen size at the moment Build runs, with a 24-bit depth
		// buffer.
		screenshotCamera.targetTexture = new RenderTexture(Screen.width, Screen.height, 24);

		// Scenes, each its own root as a canvas is
		var home = SceneRoot<HomeScene>("HomeScene", roots, 0);
		var ingame = SceneRoot<IngameScene>("IngameScene", roots, 0);
		var results = SceneRoot<ResultsScene>("ResultsScene", roots, 0);
		var shop = SceneRoot<ShopScene>("ShopScene", roots, 0);
		var settings = SceneRoot<SettingsScene>("SettingsScene", roots, 0);
		var pause = SceneRoot<PausePopupScene>("PausePopupScene", roots, 10);
		var share = SceneRoot<SharePopupScene>("SharePopupScene", roots, 20);
		var newUpdate = SceneRoot<NewUpdatePopupScene>("NewUpdatePopupScene", roots, 10);
		var currency = SceneRoot<CurrencyOverlay>("CurrencyOverlay", roots, -1);

		// Home
		Button("PlayButton", home.m_view, home.OnPlayButtonClicked);
		// Play.Click finds a button by its object's name among active, interactable ones, and
		// Play.Screen lists those names. Each scene's buttons therefore get distinct names, e.g.
		// ResultsShopButton rather than a second ShopButton.
		Button("ShopButton", home.m_view, home.OnShopButtonClicked);
		Button("RateUsButton", home.m_view, home.OnRateUsButtonClicked);
		Button("SettingsButton", home.m_view, home.OnSettingsButtonClicked);
		Button("NoAdsButton", home.m_view, home.OnNoAdsButtonClicked);
		BackButton("HomeBackButton", home.m_view, home.OnAndroidBackButtonClicked);

		// Ingame
		ingame.m_tutorial = Label("Tutorial", ingame.m_view, "HOLD TO DRIVE");
		ingame.m_controls = Obj("Controls", ingame.m_view);
		ingame.m_pauseButton = BackButton("PauseButton", ingame.m_view, ingame.OnPauseButtonClicked).gameObject;
		ingame.m_toggleEggLockButton = Button("EggLockButton", ingame.m_view, ingame.OnToggleEggLockButtonClicked).gameObject;
		// The text starts empty, and Play.Screen skips labels with empty text, so Score only shows
		// in a printout once something writes into it.
		Label("Score", ingame.m_view, "").AddComponent<ScoreText>();
		// 7.5 is the same orthographic size that Camera gives every camera here.
		ingame.m_ingameOrthoSize = 7.5f;
		ingame.m_ingameOffset = 3f;

		// Results
		results.m_panels = new GameObject[] { Obj("ScorePanel", results.m_view), Obj("BestPanel", results.m_view), Obj("ButtonsPanel", results.m_view) };
		// Panel indexes follow the array above: 0 is score, 1 is best and 2 is buttons.
		Label("Score", results.m_panels[0], "").AddComponent<ScoreText>();
		Label("Best", results.m_panels[1], "").AddComponent<HighscoreText>();
		results.m_challenge = Obj("Challenge", results.m_panels[1]);
		results.m_nextMilestoneText = Label("NextMilestone", results.m_challenge, "").GetComponent<Text>();
		results.m_reward = Label("Reward", results.m_panels[1], "NEW CAR UNLOCKED!");
		results.m_carUnlockGlowImage = Obj("CarUnlockGlow", results.m_panels[1]);
		Button("RetryButton", results.m_panels[2], results.OnRetryButtonClicked);
		Button("ResultsShopButton", results.m_panels[2], results.OnShopButtonClicked);
		Button("ShareButton", results.m_panels[2], results.OnShareButtonClicked);
		Button("ResultsRateUsButton", results.m_panels[2], results.OnRateUsButtonClicked);
		BackButton("ResultsHomeButton", results.m_panels[2], results.OnHomeButtonClicked);

		// Shop: one entry per reward, named after its id, with its lock on top
		BackButton("ShopHomeButton", shop.m_view, shop.OnHomeButtonClicked);
		foreach (Reward reward in OGKey.CarRewards)
		{
			// Each iteration declares its own id, so every click listener captures that entry's
			// id. A click command naming the reward id selects that car.
			string id = reward.m_rewardId;
			var entry = Button(id, shop.m_view, () => shop.SelectCar(id)).gameObject;
			// The lock is a child Button, and Play.Click skips any button that has another active
			// Button below it. While the lock object is active, a click on the id matches no
			// button there and only id_LOCK works. Once the lock is inactive, the entry itself
			// becomes clickable.
			var lockGo = Obj(id + "_LOCK", entry);
			var lockButton = lockGo.AddComponent<LockButton>();
			lockGo.AddComponent<Image>();
			lockGo.AddComponent<Button>().onClick.AddListener(lockButton.OnLockButtonClicked);
			lockButton.m_scoreLock = Obj("ScoreLock", lockGo);
			// Both lock texts are named Text, so Play.Screen prints them as two "Text:" lines that
			// are told apart only by their content.
			lockButton.m_scoreLockText = Label("Text", lockButton.m_scoreLock, "").GetComponent<Text>();
			lockButton.m_currencyLock = Obj("CurrencyLock", lockGo);
			lockButton.m_currencyLockText = Label("Text", lockButton.m_currencyLock, "").GetComponent<Text>();
		}

		// Settings
		settings.m_sfxButtonSprites = new Sprite[] { Sprite("sfx-off"), Sprite("sfx-on") };
		// As in the sfx array, the off sprite comes first and the on sprite second.
		settings.m_bgmButtonSprites = new Sprite[] { Sprite("bgm-off"), Sprite("bgm-on") };
		settings.m_sfxButtonImage = Button("SfxButton", settings.m_view, settings.OnSfxButtonClicked).GetComponent<Image>();
		settings.m_bgmButtonImage = Button("BgmButton", settings.m_view, settings.OnBgmButtonClicked).GetComponent<Image>();
		Button("RestoreButton", settings.m_view, settings.OnRestoreIAPButtonClicked);
		BackButton("SettingsHomeButton", settings.m_view, settings.OnHomeButtonClicked);

		// Pause
		pause.m_sfxButtonSprites = settings.m_sfxButtonSprites;
		// The pause popup gets the same array objects that settings holds, not copies, so a change
		// to an element shows in both.
		pause.m_bgmButtonSprites = settings.m_bgmButtonSprites;
		pause.m_sfxButtonImage = Button("PauseSfxButton", pause.m_view, pause.OnSfxButtonClicked).GetComponent<Image>();
		pause.m_bgmButtonImage = Button("PauseBgmButton", pause.m_view, pause.OnBgmButtonClicked).GetComponent<Image>();
		Button("PauseHomeButton", pause.m_view, pause.OnHomeButtonClicked);
		BackButton("ResumeButton", pause.m_view, pause.OnResumeButtonClicked);

		// Share popup and new-update popup
		Button("FacebookShareButton", share.m_view, share.OnFacebookShareButtonClicked);
		Button("TwitterShareButton", share.m_view, share.OnTwitterShareButtonClicked);
		Button("NativeShareButton", share.m_view, share.OnNativeShareButtonClicked);
		BackButton("ShareCloseButton", share.m_view, share.OnCloseButtonClicked);
		Label("Title", newUpdate.m_view, "NEW UPDATE!");
		Button("UpdateShareButton", newUpdate.m_view, newUpdate.OnShareButtonClicked);
		BackButton("UpdateCloseButton", newUpdate.m_view, newUpdate.OnCloseButtonClicked);

		// Currency overlay: coin and best HUDs, double-coins banner and icon
		var coinHud = Label("CoinsHud", currency.m_view, "");
		// coinHud and bestHud are kept in variables because SpinnyCar's shake components are added
		// to them further down.
		coinHud.AddComponent<CoinsText>();
		var bestHud = Label("BestHud", currency.m_view, "");
		bestHud.AddComponent<HighscoreText>();
		currency.m_doubleCoinsBanner = Obj("DoubleCoinsBanner", currency.m_view);
		currency.m_doubleCoinsBannerText = Label("Text", currency.m_doubleCoinsBanner, "").GetComponent<Text>();
		currency.m_doubleCoinsIcon = Label("DoubleCoinsIcon", currency.m_view, "x2");

		// SceneMgr's root is added after the scene roots, so it is activated after them. Both of
		// its arrays are filled while it is still inactive.
		var sceneMgr = Root("SceneMgr", roots).AddComponent<SceneMgr>();
		// Play.Screen walks m_scenes and then m_overlayScenes, so this order is the order of the
		// printout.
		sceneMgr.m_scenes = new BaseScene[] { home, ingame, results, shop, settings, pause, share, newUpdate };
		sceneMgr.m_overlayScenes = new OverlayScene[] { currency };

		// The banner overlay gets home and shop as its allowed scenes, and the icon overlay gets
		// ingame only. Only the banner is kept, for SpinnyCar.
		var bannerOverlay = Overlay<DoubleCoinsBannerOverlay>("DoubleCoinsBannerOverlay", roots, home, shop);
		Overlay<DoubleCoinsIconOverlay>("DoubleCoinsIconOverlay", roots, ingame);

		// The game root
		var game = Root("SpinnyCar", roots);
		var spinny = game.AddComponent<SpinnyCar>();
		spinny.m_camera = camera;
		spinny.m_cameraUi = cameraUi;
		spinny.m_screenshotCamera = screenshotCamera;
		spinny.m_doubleCoinsBannerOverlay = bannerOverlay;
		spinny.m_coinHud = coinHud.AddComponent<ShakeCurrency>();
		spinny.m_highscoreHud = bestHud.AddComponent<ShakeCurrency>();
		spinny.m_coinHudShakeCurrency = coinHud.AddComponent<ShakeCurrencyAnimation>();
		spinny.m_highscoreHudShakeCurrency = bestHud.AddComponent<ShakeCurrencyAnimation>();

		// Transition carries both a fadein and a fadeout on one CanvasGroup.
		// OAlphaAnimation.DoAnimation first cancels every alpha tween on the object, so when one
		// fade starts while the other runs, the later one wins.
		spinny.m_transition = Obj("Transition", game);
		spinny.m_transition.AddComponent<CanvasGroup>();
		Fade(spinny.m_transition, "fadein", 0f, 1f);
		Fade(spinny.m_transition, "fadeout", 1f, 0f);
		var title = Obj("Title", game);
		title.AddComponent<CanvasGroup>();
		Fade(title, "fadeout", 1f, 0f);
		spinny.m_ingameTitleCanvasGroups = new CanvasGroup[] { title.GetComponent<CanvasGroup>() };

		// Each clip is one second of mono audio at 44100 Hz with no sample data set. Its name is
		// what Play.Screen prints under [audio].
		spinny.m_sfxScoreUp = Clip("sfx-score-up");
		spinny.m_sfxEggBump = Clip("sfx-egg-bump");
		spinny.m_sfxEngine = Clip("sfx-engine");
		spinny.m_sfxResults = Clip("sfx-results");
		spinny.m_sfxResultsNormal = Clip("sfx-results-normal");
		spinny.m_sfxResultsPrize = Clip("sfx-results-prize");
		spinny.m_sfxCoin = Clip("sfx-coin");
		spinny.m_sfxBuyFailed = Clip("sfx-buy-failed");
		spinny.m_sfxBuySuccess = Clip("sfx-buy-success");
		spinny.m_sfxEggCrack = new AudioClip[] { Clip("sfx-egg-crack") };
		spinny.m_sfxEgged = new AudioClip[] { Clip("sfx-egged") };
		spinny.m_defaultEggCrackTopSprite = Sprite("egg-crack-top");
		spinny.m_defaultEggCrackBottomSprite = Sprite("egg-crack-bottom");

		// Backgrounds and the default theme
		var bgMgr = Obj("Backgrounds", game).AddComponent<BackgroundMgr>();
		// The parallax follows the main camera's transform, not the UI camera's.
		bgMgr.m_parallaxFollowObject = camera.transform;
		spinny.m_backgroundMgr = bgMgr;
		spinny.DefaultCarTheme = new CarTheme {
			m_name = "DEFAULT", m_eggSkin = "Egg", m_bgm = Clip("bgm-road"), m_carStartSfx = Clip("sfx-car-start"),
			m_defaultBackground = Background("BG_DAY", new Color(0.5f, 0.8f, 1f)),
			m_backgrounds = new Background[] { Background("BG_DUSK", new Color(1f, 0.6f, 0.4f)), Background("BG_NIGHT", new Color(0.1f, 0.1f, 0.3f)) },
		};

		// Cars, one prefab per reward id, and the egg
		var cars = new List<BaseCar>();
		// There is one car prefab per reward, in OGKey.CarRewards order, so an index into
		// OGKey.CarRewards is also the index of its car in m_cars.
		foreach (Reward reward in OGKey.CarRewards)
		{
			cars.Add(Car(reward.m_rewardId));
		}
		spinny.m_cars = cars.ToArray();
		spinny.m_eggs = new BaseEgg[] { Egg("Egg") };

		// Road start, pools and the level generator
		spinny.m_roadStart = Obj("RoadStart", game);
		var roadSkin = spinny.m_roadStart.AddComponent<RoadSkin>();
		var road = Platform("LEVEL_ORIGINAL", spinny.m_roadStart, new Vector2(0f, -0.8f), new Vector2(33f, 1f));
		roadSkin.m_skins = new GameObject[] { road };
		roadSkin.m_textures = new SpriteRenderer[] { road.GetComponent<SpriteRenderer>() };
		// The road box has offset -0.8 and height 1 under a root at y -4.7, so its top is at -4.7
		// - 0.8 + 0.5 = -5.0. Its width of 33, centred at x 16.5, spans 0 to 33. Both ends meet
		// the first chunk at (33, -5), whose road top sits at its pivot.
		spinny.m_roadStart.transform.position = new Vector3(16.5f, -4.7f, 0f);

		spinny.m_poolCoin = Pool("CoinPool", game, Coin(), 40);
		spinny.m_poolEggBumpParticle = Pool("EggBumpParticlePool", game, Particle("EggBumpParticle"), 10);
		spinny.m_poolEggBreakParticle = Pool("EggBreakParticlePool", game, Particle("EggBreakParticle"), 10);

		var levelGo = Obj("Level", game);
		var level = levelGo.AddComponent<ChunkLevelGenerator>();
		// Index 0 is ChunkA, with coins at x 6, and index 1 is ChunkB, with coins at x 12. Every
		// index list below refers to these two positions.
		level.m_chunks = new GameObjectPool[] { Pool("ChunkAPool", levelGo, Chunk("ChunkA", 6f), 6), Pool("ChunkBPool", levelGo, Chunk("ChunkB", 12f), 6) };
		level.m_chunkInitial = 0;
		level.m_chunkFlat = 0;
		level.m_chunksEasy = new int[] { 0 };
		level.m_chunksEasy2 = new int[] { 0, 1 };
		level.m_chunksMedium = new int[] { 1 };
		level.m_chunksMedium2 = new int[] { 1 };
		level.m_chunksMedium3 = new int[] { 0, 1 };
		level.m_chunksHard = new int[] { 1, 0 };
		level.m_initialChunkPos = new Vector3(33f, -5f, 0f);
		// The 20 on x equals the road length that Chunk builds (x 0 to 20), so chunks spaced by it
		// abut: 33 to 53, then 53 to 73.
		level.m_nextChunkOffset = new Vector3(20f, 0f, 0f);
		level.m_initialChunks = new int[] { 0, 0 };
		level.m_tuning = new ChunkLevelGenerator.Difficulty[] {
			ChunkLevelGenerator.Difficulty.EASY1, ChunkLevelGenerator.Difficulty.EASY2, ChunkLevelGenerator.Difficulty.MEDIUM1,
			ChunkLevelGenerator.Difficulty.MEDIUM2, ChunkLevelGenerator.Difficulty.HARD_INDEXED, ChunkLevelGenerator.Difficulty.HARD_RANDOM };
		level.m_loopIndex = 2;
		level.m_skinIndexes = new int[0];
		spinny.m_levelMgrs = new ChunkLevelGenerator[] { level };

		// As the engine loads a scene: OGRoot first, then the rest in order
		ogRoot.SetActive(true);
		// OGRoot is already active, so activating it again in this loop changes nothing. The
		// Prefabs root is skipped, so the templates stay inactive.
		foreach (GameObject root in roots)
		{
			if (root != s_prefabs)
			{
				root.SetActive(true);
			}
		}
	}

	#region Objects

	static GameObject Root(string name, List<GameObject> roots)
	{
		var go = new GameObject(name);
		// The root is made inactive before any component is added, so Unity defers each
		// component's Awake until Build activates the root. The fields set in between are
		// therefore in place when Awake runs.
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	static GameObject Obj(string name, GameObject parent)
	{
		var go = new GameObject(name);
		// A new child stays active itself and becomes active in the hierarchy together with its
		// root.
		go.transform.SetParent(parent.transform);
		return go;
	}

	static GameObject Prefab(string name)
	{
		return Obj(name, s_prefabs);
	}

	static T SceneRoot<T>(string name, List<GameObject> roots, int backButtonPriority) where T : BaseScene
	{
		var scene = Root(name, roots).AddComponent<T>();
		// Buttons and labels go under this View child, which is what Play.Screen searches for a
		// scene's buttons and texts.
		scene.m_view = Obj("View", scene.gameObject);
		scene.m_backButtonPriority = backButtonPriority;
		return scene;
	}

	static T Overlay<T>(string name, List<GameObject> roots, params BaseScene[] allowed) where T : SceneOverlay
	{
		var overlay = Root(name, roots).AddComponent<T>();
		overlay.m_view = Obj("View", overlay.gameObject);
		// An overlay's view gets an Image, unlike a scene's view.
		overlay.m_view.AddComponent<Image>();
		overlay.m_allowedScenes = allowed;
		return overlay;
	}

	static GameObject Label(string name, GameObject parent, string text)
	{
		var go = Obj(name, parent);
		go.AddComponent<Text>().text = text;
		return go;
	}

	static Button Button(string name, GameObject parent, UnityAction onClick)
	{
		var go = Obj(name, parent);
		// Settings and pause later read this Image through GetComponent to swap their sound
		// sprites.
		go.AddComponent<Image>();
		var button = go.AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>A button that the Android back key also clicks.</summary>
	static Button BackButton(string name, GameObject parent, UnityAction onClick)
	{
		var button = Button(name, parent, onClick);
		button.gameObject.AddComponent<AndroidBackButton>();
		return button;
	}

	static Camera Camera(string name, List<GameObject> roots, bool main)
	{
		var go = Root(name, roots);
		if (main)
		{
			// Tagging the main camera lets Unity's Camera.main find it.
			go.tag = "MainCamera";
		}
		var camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 7.5f;
		return camera;
	}

	static void Fade(GameObject go, string name, float from, float to)
	{
		var fade = go.AddComponent<OAlphaAnimation>();
		fade.animationName = name;
		// Every fade here lasts 0.33 s, shorter than OAnimation's default of 0.5 s.
		fade.animationDuration = 0.33f;
		fade.alphaInitial = from;
		fade.alphaTarget = to;
	}

	static AudioClip Clip(string name)
	{
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	static Sprite Sprite(string name)
	{
		// Each sprite is a blank 2x2 texture with a centred pivot, so only the name tells sprites
		// apart.
		var sprite = UnityEngine.Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	static Background Background(string name, Color color)
	{
		var background = Prefab(name).AddComponent<Background>();
		background.m_backgroundColor = color;
		background.m_slopeTextureTint = color;
		return background;
	}

	static GameObjectPool Pool(string name, GameObject parent, GameObject prefab, int quantity)
	{
		var pool = Obj(name, parent).AddComponent<GameObjectPool>();
		pool.m_prefab = prefab;
		pool.m_quantity = quantity;
		return pool;
	}

	#endregion

	#region Prefabs

	static GameObject Platform(string name, GameObject parent, Vector2 offset, Vector2 size)
	{
		var go = Obj(name, parent);
		// The platform tag goes on the same object as the collider, so contacts with this box
		// carry it.
		go.tag = "spinnycar-platform";
		go.AddComponent<SpriteRenderer>();
		var box = go.AddComponent<BoxCollider2D>();
		box.offset = offset;
		box.size = size;
		return go;
	}

	/// <summary>A body on two wheels held by wheel joints; the thrusters push the grounded wheels.</summary>
	static BaseCar Car(string name)
	{
		var go = Prefab(name);
		go.tag = "spinnycar-car";
		var body = go.AddComponent<Rigidbody2D>();
		body.mass = 4f;
		body.drag = 0.5f;
		go.AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.8f);
		go.AddComponent<SpriteRenderer>();
		var listeners = new List<BaseCarMovementListener>();
		// The wheels sit at x ±1.1 under a body 3 wide (±1.5) and at y -0.45. With radius 0.35
		// their bottoms reach -0.8, below the body box's bottom at -0.4, so the wheels touch the
		// road first.
		foreach (var wheelName in new[] { "wheel-front", "wheel-rear" })
		{
			var wheel = Obj(wheelName, go);
			wheel.tag = "spinnycar-car";
			wheel.transform.localPosition = new Vector3(wheelName == "wheel-front" ? 1.1f : -1.1f, -0.45f, 0f);
			wheel.AddComponent<Rigidbody2D>().mass = 1f;
			wheel.AddComponent<CircleCollider2D>().radius = 0.35f;
			wheel.AddComponent<Wheel>();
			var thruster = wheel.AddComponent<WheelThruster>();
			thruster.m_thrustForce = 20f;
			listeners.Add(thruster);
			// The joints go on the body, one per wheel, with the anchor at the wheel's local
			// position, so each joint sits at its wheel's centre.
			var joint = go.AddComponent<WheelJoint2D>();
			joint.connectedBody = wheel.GetComponent<Rigidbody2D>();
			joint.anchor = wheel.transform.localPosition;
		}
		var car = go.AddComponent<BaseCar>();
		car.m_carMovementListeners = listeners.ToArray();
		car.m_carThemer = new CarThemer { m_carThemes = new CarTheme[0] };
		return car;
	}

	static BaseEgg Egg(string name)
	{
		// The crack is its own template under Prefabs, and the egg refers to it.
		var crackGo = Prefab("EggCrack");
		var crack = crackGo.AddComponent<EggCrack>();
		crack.m_eggCrackTop = Obj("Top", crackGo).AddComponent<SpriteRenderer>();
		crack.m_eggCrackBottom = Obj("Bottom", crackGo).AddComponent<SpriteRenderer>();
		crack.m_eggCrackSfx = new AudioClip[0];

		var go = Prefab(name);
		go.AddComponent<Rigidbody2D>().mass = 0.5f;
		go.AddComponent<CircleCollider2D>().radius = 0.45f;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<SpriteSwapper>().m_skins = new SpriteSkin[0];
		var egg = go.AddComponent<BaseEgg>();
		egg.m_eggCrackPrefab = crack;
		var tracker = go.AddComponent<ScoreTracker>();
		// 33 equals the x where the road start ends and where the first chunk is placed.
		tracker.m_scoreStart = 33f;
		tracker.m_scoreUnits = 1f;
		tracker.m_scoreScale = 1f;
		return egg;
	}

	/// <summary>A flat 20-unit road piece whose pivot is its left end at road height; coins drop
	/// above coinsX.</summary>
	static GameObject Chunk(string name, float coinsX)
	{
		var go = Prefab(name);
		var chunk = go.AddComponent<Chunk>();
		go.AddComponent<ReturnToPoolOnDisable>();
		// Offset (10, -0.5) with size (20, 1) spans x 0 to 20 and y -1 to 0, so the road's top is
		// at the chunk's pivot height.
		var road = Platform("Road", go, new Vector2(10f, -0.5f), new Vector2(20f, 1f));
		chunk.m_textures = new SpriteRenderer[] { road.GetComponent<SpriteRenderer>() };
		chunk.m_coinsStart = Obj("CoinsStart", go);
		chunk.m_coinsStart.transform.localPosition = new Vector3(coinsX, 0f, 0f);
		return go;
	}

	static GameObject Coin()
	{
		var go = Prefab("Coin");
		go.tag = "spinnycar-coin";
		go.AddComponent<CircleCollider2D>().radius = 0.4f;
		go.AddComponent<Rigidbody2D>();
		var coin = go.AddComponent<Coin>();
		coin.m_coinSprite = go.AddComponent<SpriteRenderer>();
		coin.m_sprites = new Sprite[] { Sprite("coin-1"), Sprite("coin-2"), Sprite("coin-3") };
		coin.m_fx = new ParticleSystem[] { Obj("CoinFx", go).AddComponent<ParticleSystem>() };
		go.AddComponent<ReturnToPoolOnDisable>();
		return go;
	}

	static GameObject Particle(string name)
	{
		var go = Prefab(name);
		go.AddComponent<ParticleSystem>();
		// Each particle object is disabled after one second, and ReturnToPoolOnDisable sits on the
		// same object.
		go.AddComponent<DisableOnTime>().m_timeToDisable = 1f;
		go.AddComponent<ReturnToPoolOnDisable>();
		return go;
	}

	#endregion
}
