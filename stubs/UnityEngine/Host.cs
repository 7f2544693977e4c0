// Stand-in for the engine (UnityEngine): the host's side of the engine — runs frames in the engine's order,
// feeds input, answers GUI clicks, sends app pause and native-plugin messages, resets everything between runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// Raised once a frame after coroutines, before LateUpdate.
		public static event Action Tweens;

		/// Raised by Reset.
		public static event Action Resetting;

		/// True once the app has called Application.Quit.
		public static bool Quitting { get { return Application.s_quit; } }

		static readonly List<string> s_guiLabels = new List<string>();

		/// Texts of GUI.Label/GUI.Button drawn in the last OnGUI pass, in order.
		public static List<string> GuiLabels { get { return s_guiLabels; } }

		/// One frame: input edges, FixedUpdate + physics (per fixed step of scaled time), Update, coroutines,
		/// Tweens, LateUpdate, OnGUI, end-of-frame coroutines, destroys.
		public static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			MonoBehaviour.RunStarts();
			for (int i = 0; i < 10 && Time.NextFixedStep(); i++)
			{
				Time.s_inFixed = true;
				try
				{
					MonoBehaviour.Dispatch(MonoBehaviour.FixedUpdateMsg);
					Physics2D.Step(Time.fixedDeltaTime);
				}
				finally { Time.s_inFixed = false; }
			}
			MonoBehaviour.RunStarts();
			MonoBehaviour.Dispatch(MonoBehaviour.UpdateMsg);
			Coroutine.RunAll(false);
			if (Tweens != null)
			{
				try { Tweens(); } catch (Exception e) { Debug.LogException(e); }
			}
			MonoBehaviour.Dispatch(MonoBehaviour.LateUpdateMsg);
			GUI.BeginPass();
			MonoBehaviour.Dispatch(MonoBehaviour.OnGUIMsg);
			GUI.EndPass();
			Coroutine.RunAll(true);
			Object.ProcessDestroys();
		}

		/// Frame() until that many unscaled seconds have passed.
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Time.StepSeconds - 1e-4);
			for (int i = 0; i < frames; i++) { Frame(); }
		}

		/// Destroys every object now (OnDisable, OnDestroy), raises Resetting, resets Time, Input, GUI,
		/// Random and PlayerPrefs (reloaded from the file on next use).
		public static void Reset()
		{
			for (int pass = 0; pass < 4 && GameObject.s_all.Count > 0; pass++)
			{
				foreach (GameObject go in GameObject.s_all.ToArray())
				{
					if (!go.m_destroyed && go.transform.m_parent == null) { Object.DestroyNow(go); }
				}
			}
			GameObject.s_all.Clear();
			Object.ClearPendingDestroys();
			Coroutine.s_running.Clear();
			MonoBehaviour.ClearStartQueue();
			if (Resetting != null) { Resetting(); }
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Random.Reseed();
			PlayerPrefs.Reset();
			s_guiLabels.Clear();
			Application.s_quit = false;
			TouchScreenKeyboard.s_open = null;
		}

		public static void SetKey(KeyCode key, bool held) { Input.SetKey(key, held); }

		/// One touch / mouse button 0.
		public static void SetPointer(bool held, Vector2 screenPos) { Input.SetPointer(held, screenPos); }

		/// During the next OnGUI pass the GUI.Button drawn at that place in GuiLabels returns true once.
		public static void ClickLabel(int index) { GUI.s_pendingClick = index; }

		/// OnApplicationPause(paused) to every active, enabled MonoBehaviour; pausing also writes PlayerPrefs.
		public static void SetApplicationPause(bool paused)
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null && mb.m_enableLive && !mb.m_destroyed) { mb.CallWithArg(mb.messages.OnApplicationPause, paused); }
				}
			}
			if (paused) { PlayerPrefs.SaveIfLoaded(); }
		}

		/// The user types that text into the open on-screen keyboard and closes it; false if none is open.
		public static bool Type(string text)
		{
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.s_open;
			if (keyboard == null) { return false; }
			TouchScreenKeyboard.s_open = null;
			keyboard.Finish(text);
			return true;
		}

		/// As a native plugin's UnitySendMessage: method(arg) on the active object of that name.
		public static void SendMessage(string objectName, string method, string arg)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) { Debug.LogWarning("SendMessage: object " + objectName + " not found!"); return; }
			go.SendMessage(method, arg, SendMessageOptions.RequireReceiver);
		}
	}
}
