using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine is one world per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start command does (the example's scene and host), each test on its own
/// empty data folder.
/// </summary>
static class World
{
	public static string DataDir { get; private set; }

	/// <summary>A first launch; an optional remote config answer and save file are put in place
	/// first.</summary>
	public static Play Start(string remoteConfig = null, string gameDbXml = null)
	{
		DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataDir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		string configPath = null;
		if (remoteConfig != null)
		{
			configPath = Path.Combine(DataDir, "remote-config.tsv");
			File.WriteAllText(configPath, remoteConfig);
		}
		Environment.SetEnvironmentVariable("GAME_REMOTE_CONFIG", configPath);
		if (gameDbXml != null)
		{
			File.WriteAllText(Path.Combine(DataDir, "GameDb.xml"), gameDbXml);
		}
		return Launch();
	}

	/// <summary>The app goes to the background and is closed, then starts again on the same data.</summary>
	public static Play Restart()
	{
		Host.SetApplicationPause(true);
		return Launch();
	}

	/// <summary>A first launch with the new-update popup closed, so Home shows.</summary>
	public static Play StartAtHome()
	{
		Play play = Start();
		play.Do("click UpdateCloseButton");
		return play;
	}

	/// <summary>From Home: plays, drives forward, brakes hard, and waits for the results.</summary>
	public static string PlayRunUntilResults(Play play)
	{
		play.Do("click PlayButton");
		play.Do("wait 1");
		play.Do("hold right 6");
		play.Do("hold left 3");
		return play.Do("wait 3");
	}

	static Play Launch()
	{
		Host.Reset();
		// The OG fields are filled once per process; a new scene needs them filled anew, in order.
		foreach (FieldInfo field in typeof(OG).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			field.SetValue(null, typeof(Singleton<>).MakeGenericType(field.FieldType).GetProperty("Instance").GetValue(null));
		}
		return new Play();
	}

	public static bool Visible<T>() where T : BaseScene
	{
		return SceneMgr.Instance.m_scenes.Concat(SceneMgr.Instance.m_overlayScenes).OfType<T>().Single().IsViewActive;
	}

	public static GameDb Db
	{
		get { return OG.Datastore.GameDb; }
	}

	public static T Find<T>(string name) where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().Single(c => c.name == name);
	}
}
