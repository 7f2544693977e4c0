// The host's part: runs the frames and turns typed commands into input, then prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Play
{
	const float AfterCommand = 0.5f;

	readonly StringWriter m_log = new StringWriter();

	public static void Main()
	{
		var stdout = Console.Out;
		var play = new Play();
		stdout.Write(play.Screen());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			stdout.WriteLine("> " + line);
			stdout.Write(play.Do(line));
			if (Host.Quitting) { return; }
		}
		// The app goes to the background before it is closed, as on the phone.
		stdout.WriteLine("> quit");
		Host.SetApplicationPause(true);
		stdout.Write(play.Screen());
	}

	/// <summary>Loads the scene and runs its first second; the log and device lines go to the
	/// screen printout.</summary>
	public Play()
	{
		Console.SetOut(m_log);
		Scene.Build();
		Host.Run(1f);
	}

	/// <summary>Runs one command and returns the screen after it.</summary>
	public string Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		try
		{
			switch (command)
			{
			case "click":
				Click(line.Trim().Substring(5).Trim());
				Host.Run(AfterCommand);
				break;
			case "hold":
				KeyCode key = words[1] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow;
				Host.SetKey(key, true);
				Host.Run(Seconds(words[2]));
				Host.SetKey(key, false);
				Host.Frame();
				break;
			case "press":
				Host.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), true);
				Host.Frame();
				Host.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), false);
				Host.Run(AfterCommand);
				break;
			case "touch":
				Host.SetPointer(true, new Vector2(Seconds(words[1]), Seconds(words[2])));
				Host.Run(Seconds(words[3]));
				Host.SetPointer(false, new Vector2(Seconds(words[1]), Seconds(words[2])));
				Host.Frame();
				break;
			case "wait":
				Host.Run(Seconds(words[1]));
				break;
			case "alert":
				Host.SendMessage(OG.NativeHelper.gameObject.name, "OnAlertDismissed", words[1]);
				Host.Run(AfterCommand);
				break;
			case "pause":
				Host.SetApplicationPause(true);
				break;
			case "type":
				if (!Host.Type(line.Trim().Substring(4).Trim()))
				{
					m_log.WriteLine("no keyboard open: " + line);
				}
				Host.Run(AfterCommand);
				break;
			case "resume":
				Host.SetApplicationPause(false);
				Host.Run(AfterCommand);
				break;
			default:
				m_log.WriteLine("unknown command: " + line);
				break;
			}
		}
		catch (Exception ex) when (ex is IndexOutOfRangeException || ex is FormatException || ex is ArgumentException)
		{
			m_log.WriteLine("cannot read command: " + line);
		}
		if (Host.Quitting)
		{
			// The phone sends the app to the background as it closes it.
			Host.SetApplicationPause(true);
		}
		return Screen();
	}

	static float Seconds(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>Clicks the visible, interactable button of that name that no other button covers,
	/// else the debug panel's label of that text; "TEXT N" picks the N-th label of that text.</summary>
	void Click(string name)
	{
		Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b =>
			b.name == name && b.gameObject.activeInHierarchy && b.IsInteractable() &&
			!b.GetComponentsInChildren<Button>().Any(child => child != b));
		if (button != null)
		{
			button.onClick.Invoke();
			return;
		}
		Func<string, int[]> places = text => Enumerable.Range(0, Host.GuiLabels.Count)
			.Where(i => Host.GuiLabels[i].Trim() == text).ToArray();
		int[] labels = places(name);
		int space = name.LastIndexOf(' '), n = 1;
		if (labels.Length == 0 && space > 0 && int.TryParse(name.Substring(space + 1), out n))
		{
			labels = places(name.Substring(0, space).Trim());
		}
		if (n >= 1 && n <= labels.Length)
		{
			Host.ClickLabel(labels[n - 1]);
			return;
		}
		m_log.WriteLine("no button or label: " + name);
	}

	/// <summary>Visible scenes with their buttons and texts, the debug panel, playing audio, then
	/// the log and device lines since the last printout.</summary>
	public string Screen()
	{
		var text = new StringBuilder();
		var views = SceneMgr.Instance.m_scenes.Cast<BaseScene>().Concat(SceneMgr.Instance.m_overlayScenes)
			.Where(s => s.IsViewActive).Select(s => new { s.name, s.m_view })
			.Concat(UnityEngine.Object.FindObjectsOfType<SceneOverlay>().Where(o => o.IsViewActive).Select(o => new { o.name, o.m_view }));
		foreach (var view in views)
		{
			text.AppendLine("[" + view.name + "]");
			var buttons = view.m_view.GetComponentsInChildren<Button>().Where(b => b.IsInteractable()).Select(b => b.name).ToArray();
			if (buttons.Length > 0)
			{
				text.AppendLine("  buttons: " + string.Join(", ", buttons));
			}
			foreach (Text label in view.m_view.GetComponentsInChildren<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
			{
				text.AppendLine("  " + label.name + ": " + label.text);
			}
		}
		if (Host.GuiLabels.Count > 0)
		{
			text.AppendLine("[panel] " + string.Join(" | ", Host.GuiLabels.Select(l => l.Trim())));
		}
		var audio = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && a.clip != null)
			.Select(a => a.clip.name + (a.mute ? " (muted)" : "")).ToArray();
		if (audio.Length > 0)
		{
			text.AppendLine("[audio] " + string.Join(", ", audio));
		}
		text.Append(m_log.ToString());
		m_log.GetStringBuilder().Clear();
		return text.ToString();
	}
}
