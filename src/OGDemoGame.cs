/*
 * Tracks a promoted demo game: it decides once whether to offer it and stores that decision, and
 * it keeps play time, best score, retries and coins per sku in a persisted OGDemoGameDbs model
 * while sending analytics events. Init loads that model and must run before the other members,
 * which read m_db. The expected order is OnEnterDemoGame, then any number of OnEnterInGameScene
 * and OnEnterResultScene calls, then OnLeaveDemoGame. OnLeaveDemoGame, OnEnterInGameScene and
 * OnEnterResultScene do nothing unless a demo is entered. While a demo is entered, a coroutine
 * adds up its time each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class OGDemoGame : Singleton<OGDemoGame>, IOGDemoGame
{
	/// <summary>
	/// Set once an in-game scene starts during the current visit; it gates the first-session report
	/// in OnLeaveDemoGame and is reset there.
	/// </summary>
	bool isHavePlayOnce = false;
	/// <summary>
	/// True between OnEnterDemoGame and OnLeaveDemoGame; it keeps the timing coroutine looping and
	/// guards the scene callbacks.
	/// </summary>
	bool isEnterDemoGame = false;

	OGDemoGameDbs m_db = null;
	/// <summary>
	/// The record for the sku currently entered; it stays null until the first OnEnterDemoGame.
	/// </summary>
	DemoGameDb m_selectDb = null;

	bool m_logEnabled = false;
	public DemoGameDb demoGameDb { get { return m_selectDb; } }
	/// <summary>
	/// 是否enable log
	/// </summary>
	public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

	/// <summary>
	/// Init
	/// </summary>
	public void Init()
	{
		LoadDb();
	}

	/// <summary>
	/// Check is show demo game.
	/// </summary>
	/// <returns><c>true</c>, if show demo game button, <c>false</c> otherwise.</returns>
	public bool IsShowDemoGameButton
	{
		get
		{
			// The tech switch is checked before the stored status, so turning it off hides the
			// button without changing what was saved.
			if (OGKey.EnableTech == false) return false;

			// A decision already saved is returned as is, so the random draw below happens at most
			// once per stored model.
			if (m_db.status == OGDemoGameDbs.Status.Enable)
			{
				if (LogEnabled)
					Debug.LogFormat("{0} IsShowDemoGameButton status {1}", GetType(), m_db.status);

				return true;
			}
			if (m_db.status == OGDemoGameDbs.Status.Disable)
			{
				if (LogEnabled)
					Debug.LogFormat("{0} IsShowDemoGameButton status {1}", GetType(), m_db.status);

				return false;
			}

			// first load
			if (OG.Remote.Config.OGDemoGameEnable == false)
			{ 
				if (LogEnabled)
					Debug.LogFormat("{0} IsShowDemoGameButton OGDemoGameEnable false", GetType());

				return false;
			}

			// This check and the others before the draw return false without saving, so the
			// decision is tried again on a later read, for example once the country code is known.
			if (string.IsNullOrEmpty (OG.Geoip.CountryIsoCode))
			{
				if (LogEnabled)
					Debug.LogFormat("{0} IsShowDemoGameButton CountryIsoCode null", GetType());
				return false;
			}

			// An empty exclude setting also hides the button, rather than allowing every country.
			if (string.IsNullOrEmpty (OG.Remote.Config.OGDemoGameExcludeCountry))
			{
				if (LogEnabled)
					Debug.LogFormat("{0} IsShowDemoGameButton OGDemoGameExcludeCountry null or empty", GetType());
				return false;
			}

			string[] arrExclude = OGUtil.ConvertStringtoStringArray(OG.Remote.Config.OGDemoGameExcludeCountry, true);
			if (arrExclude == null || arrExclude.Length == 0)
				return false;

			for (int i = 0; i < arrExclude.Length; i++)
			{
				// Blank entries are skipped, and the match below upper-cases both sides, so 'de'
				// matches 'DE'.
				string exclude = arrExclude [i];
				if (string.IsNullOrEmpty(exclude))
					continue;

				// excluded country: disable permanently
				if (OG.Geoip.CountryIsoCode.ToUpper() == exclude.ToUpper())
				{
					m_db.status = OGDemoGameDbs.Status.Disable;
					OG.Datastore.SaveModelToDisk<OGDemoGameDbs>();
					return false;
				}
			}

			// Seeding from a new Guid's hash gives each draw its own seed rather than one tied to
			// the clock.
			System.Random	   gen  = new System.Random(Guid.NewGuid().GetHashCode());
			int prob = gen.Next(1, 101);

			// prob runs from 1 to 100, so the config acts as a percentage: with 30, a roll of 31
			// disables and a roll of 30 enables; 0 always disables and 100 or more always enables.
			if (OG.Remote.Config.OGDemoGameProbalility < prob)
			{
				m_db.status = OGDemoGameDbs.Status.Disable;
				OG.Datastore.SaveModelToDisk<OGDemoGameDbs>();
				return false;
			}

			// Both outcomes of the draw are saved, so later reads return at the stored-status
			// checks above.
			m_db.status = OGDemoGameDbs.Status.Enable;
			OG.Datastore.SaveModelToDisk<OGDemoGameDbs>();
			return true;
		}
	}

	/// <summary>
	/// M def method: The demogame popup.
	/// showpopup 时发送 OnDemoGamePopup
	/// </summary>
	public void OnDemoGamePopup()
	{
		if (LogEnabled)
		{
			Debug.Log (string.Format("[{0}].{1}: called", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name));
		}

		OG.Analytics.DesignEventOnlyOnce ("DemoGame.Popup", "DemoGame", "Popup", "AppTimeInMinutes", OG.Stats.AppTimeInMinutes);
	}

	/// <summary>
	/// M def method: The demogame selected.
	/// 从下拉框中选择了做了dial action 后
	/// </summary>
	public void OnDemoGameSelected(string sku)
	{
		if (LogEnabled)
		{
			Debug.Log (string.Format("[{0}].{1}: called", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name));
		}

		OG.Analytics.DesignEventOnlyOnce ("DemoGame.Selected", "DemoGame", "Selected", sku, OG.Stats.AppTimeInMinutes);
	}

	/// <summary>
	/// M def method: Enter the demogame.
	/// chapter test scene 时
	/// </summary>
	public void OnEnterDemoGame(string sku)
	{
		if (LogEnabled)
		{
			Debug.Log (string.Format("[{0}].{1}: called", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name));
		}

		// Records are matched by sku; an unseen sku gets a fresh record added to the model's list,
		// so it is persisted with the next save.
		m_selectDb = m_db.demoGameDbs.Find (x => x.sku == sku);
		if (m_selectDb == null)
		{
			m_selectDb = new DemoGameDb ();
			m_selectDb.sku = sku;
			m_db.demoGameDbs.Add (m_selectDb);
		}

		isEnterDemoGame = true;

		// It is started by name so that StopCoroutine("UpdateAccumDemoTime") in OnLeaveDemoGame
		// can stop it; a second enter without a leave stops the first one here.
		StopCoroutine ("UpdateAccumDemoTime");
		StartCoroutine ("UpdateAccumDemoTime");
	}

	/// <summary>
	/// M def method: Leave the demogame.
	/// 教学关之前退出识别到该事件
	/// </summary>
	public void OnLeaveDemoGame()
	{
		if (LogEnabled)
		{
			Debug.Log (string.Format("[{0}].{1}: called", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name));
		}

		// A leave without an enter is ignored, which also keeps m_selectDb from being read before
		// any demo was entered.
		if (isEnterDemoGame == false) return;

		// First-session totals are sent only if an in-game scene started during this visit and the
		// record is still marked firstOpen; clearing that flag means each sku reports them once.
		if (isHavePlayOnce)
		{
			if (m_selectDb.firstOpen)
			{
				OG.Analytics.DesignEvent ("DemoOf" + m_selectDb.sku, "FirstSession", "PlayTimeSeconds", m_selectDb.accumGameTimeInSeconds);
				OG.Analytics.DesignEvent ("DemoOf" + m_selectDb.sku, "FirstSession", "HighScore", m_selectDb.highscore);
				OG.Analytics.DesignEvent ("DemoOf" + m_selectDb.sku, "FirstSession", "Retry", m_selectDb.numOfRetries);
				OG.Analytics.DesignEvent ("DemoOf" + m_selectDb.sku, "FirstSession", "Coins", m_selectDb.totalCoinsEarned);
				m_selectDb.firstOpen = false;
			}
		}

		isEnterDemoGame = false;
		isHavePlayOnce = false;

		// Stops the timer, then saves the accumulated time and any cleared firstOpen flag.
		StopCoroutine ("UpdateAccumDemoTime");
		OGDatastore.Instance.SaveModelToDisk<OGDemoGameDbs> ();
	}

	IEnumerator UpdateAccumDemoTime()
	{
		while (isEnterDemoGame)
		{
			// Waiting for the end of the frame and then adding Time.deltaTime counts each frame's
			// duration while the demo stays entered.
			yield return new WaitForEndOfFrame ();
			m_selectDb.accumGameTimeInSeconds += Time.deltaTime;
			m_selectDb.accumGameTimeInMinutes = m_selectDb.accumGameTimeInSeconds / 60;

			// Minutes is the truncated total, e.g. 125 seconds gives 2.08 minutes and Minutes 2.
			int Minutes = (int)m_selectDb.accumGameTimeInMinutes;
			// report once when a tuning interval minute is reached
			if (OGKeyTech.DemoGameAnalyticsTuningIntervalsInMinutes.Exists(x => x == Minutes)
			    && Minutes > m_selectDb.lastCallbackMinute)
			{
				// lastCallbackMinute is saved at once, so a tuning minute already reported is not
				// sent again in a later session of the same sku.
				m_selectDb.lastCallbackMinute = Minutes;
				OGDatastore.Instance.SaveModelToDisk<OGDemoGameDbs> ();
				OG.Analytics.DesignEvent ("DemoOf" + m_selectDb.sku, "AfterMinutes" + OGUtil.PadZero (Minutes, 5), "HighScore", m_selectDb.highscore);
				OG.Analytics.DesignEvent ("DemoOf" + m_selectDb.sku, "AfterMinutes" + OGUtil.PadZero (Minutes, 5), "Retry", m_selectDb.numOfRetries);
				OG.Analytics.DesignEvent ("DemoOf" + m_selectDb.sku, "AfterMinutes" + OGUtil.PadZero (Minutes, 5), "TotalCoinsEarn", m_selectDb.totalCoinsEarned);
			}
		}
	}

	/// <summary>
	/// M def method: The demogame play.
	/// 进入游戏内 Start 时记录
	/// </summary>
	public void OnEnterInGameScene()
	{
		if (LogEnabled)
		{
			Debug.Log (string.Format("[{0}].{1}: called", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name));
		}

		if (isEnterDemoGame == false) return;

		// 只记录第一次
		if (m_selectDb.firstOpen)
		{
			OG.Analytics.DesignEventOnlyOnce ("DemoGame.Played", "DemoGame", "Played", m_selectDb.sku, OG.Stats.AppTimeInMinutes);
		}
		// Marks that this visit reached actual play, which OnLeaveDemoGame needs before it sends
		// the first-session totals.
		isHavePlayOnce = true;
	}

	/// <summary>
	/// Records the result of one demo game round.
	/// </summary>
	/// <param name="lastScore">Last score.</param>
	/// <param name="lastCoinsEarned">Last coins earned.</param>
	public void OnEnterResultScene(int lastScore, int lastCoinsEarned)
	{
		if (LogEnabled)
		{
			Debug.Log (string.Format("[{0}].{1}: called", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name));
		}

		if (isEnterDemoGame == false) return;

		// Only a higher score replaces the best, e.g. 50 then 40 leaves 50; coins add up, and
		// every result counts as one retry.
		if (lastScore > m_selectDb.highscore)
		{
			m_selectDb.highscore = lastScore;
		}

		m_selectDb.totalCoinsEarned += lastCoinsEarned;
		m_selectDb.numOfRetries++;

		// Saved after each result, so totals survive even if OnLeaveDemoGame is never reached.
		OGDatastore.Instance.SaveModelToDisk<OGDemoGameDbs> ();
	}

	void LoadDb()
	{
		// Every load stamps the latest schema version and clears the virgin flag, then makes sure
		// the sku list exists before saving.
		m_db = OG.Datastore.GetModel<OGDemoGameDbs> ();
		m_db.dbSchemaVersion = m_db.LatestDbSchemaVersion;
		m_db.isVirginDb = false;

		// init value
		if (m_db.demoGameDbs == null)
			m_db.demoGameDbs = new List<DemoGameDb> ();

		OGDatastore.Instance.SaveModelToDisk<OGDemoGameDbs> ();
	}

	/// <summary>
	/// Backdoor
	/// </summary>
	public void _RegisterBackdoor()
	{
		// Debug buttons that drive each step by hand with the fixed sku demosku and a result of
		// score 10 and 10 coins.
		OG.Backdoor.AddTitle ("[ OGDemoGame ]");
		OG.Backdoor.AddButton ("Enable/Disable Logs", () =>
			{
				OG.DemoGame.LogEnabled = !OG.DemoGame.LogEnabled;
				OGUtil.SendStatusToBackdoor ("DemoGame Log Enabled = " + OG.DemoGame.LogEnabled);
			});

		OG.Backdoor.AddButton ("Is Show Demo Button", () =>
			{
				// Reading the property here can make and save the show decision, the same as any
				// other read.
				OGUtil.SendStatusToBackdoor ("Is Show Demo Button = " + OG.DemoGame.IsShowDemoGameButton);
			});
		OG.Backdoor.AddSpacing();

		OG.Backdoor.AddButton ("Demo Game Popup", () =>
			{
				OnDemoGamePopup ();
			});

		OG.Backdoor.AddButton ("Demo Game Select", () =>
			{
				OnDemoGameSelected ("demosku");
			});
		OG.Backdoor.AddSpacing();

		OG.Backdoor.AddButton ("Open DemoGame (demosku)", () =>
			{
				OnEnterDemoGame ("demosku");
			});

		OG.Backdoor.AddButton ("Leave DemoGame", OnLeaveDemoGame);

		OG.Backdoor.AddButton ("OnEnterInGameScene", OnEnterInGameScene);

		OG.Backdoor.AddButton ("OnEnterResultScene", () =>
			{
				OnEnterResultScene(10, 10);
			});

		OG.Backdoor.AddButton ("Print Db", () =>
			{
				OG.Datastore._PrintModelFromCache<OGDemoGameDbs>();
			});
	}
}
