// Stand-in for the engine (UnityEngine): Component, Behaviour, MonoBehaviour (messages found by reflection and
// cached per type: Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnGUI,
// OnApplicationPause) and coroutines (null, WaitForSeconds on scaled time, WaitForEndOfFrame, by name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		/// Toggling fires OnEnable/OnDisable when the object is active.
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) { return; }
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb == null || m_destroyed || (object)m_gameObject == null || !m_gameObject.activeInHierarchy) { return; }
				if (value) { mb.AwakeAndEnable(); } else { mb.Disable(); }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_enableLive;   // OnEnable ran and OnDisable has not: active, enabled, awake
		internal bool m_started;
		bool m_startQueued;
		int m_enabledPass;   // the message pass in which OnEnable last ran
		internal int m_coroutineCount;
		Messages m_messages;

		internal Messages messages { get { return m_messages ?? (m_messages = Messages.Get(GetType())); } }

		#region Lifecycle
		static readonly List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();

		internal void AwakeAndEnable()
		{
			if (m_destroyed) { return; }
			if (!m_awoken)
			{
				m_awoken = true;
				Call(messages.Awake, null);
				if (m_destroyed || !m_gameObject.activeInHierarchy) { return; }
			}
			if (m_enabled && !m_enableLive)
			{
				m_enableLive = true;
				m_enabledPass = s_pass;
				if (!m_started && !m_startQueued) { m_startQueued = true; s_startQueue.Add(this); }
				Call(messages.OnEnable, null);
			}
		}

		internal void Disable()
		{
			if (!m_enableLive) { return; }
			m_enableLive = false;
			Call(messages.OnDisable, null);
		}

		internal void CallOnDestroy()
		{
			if (m_awoken) { Call(messages.OnDestroy, null); }
		}

		/// Start on every behaviour that became active and enabled since the last call (once per behaviour).
		internal static void RunStarts()
		{
			for (int i = 0; i < s_startQueue.Count; i++)
			{
				MonoBehaviour mb = s_startQueue[i];
				mb.m_startQueued = false;
				if (mb.m_started || !mb.m_enableLive || mb.m_destroyed) { continue; }
				mb.m_started = true;
				object r = mb.Call(mb.messages.Start, null);
				if (r is IEnumerator && !mb.m_destroyed) { mb.StartCoroutine((IEnumerator)r); }
			}
			s_startQueue.Clear();
		}

		internal static void ClearStartQueue() { s_startQueue.Clear(); }

		internal const int FixedUpdateMsg = 0, UpdateMsg = 1, LateUpdateMsg = 2, OnGUIMsg = 3;
		static GameObject[] s_buffer = new GameObject[256];
		static int s_pass;

		/// One message to every started, enabled behaviour of every active object, in creation order;
		/// one enabled during the pass gets the message from the next pass on.
		internal static void Dispatch(int which)
		{
			s_pass++;
			int n = GameObject.s_all.Count;
			if (s_buffer.Length < n) { s_buffer = new GameObject[n * 2]; }
			GameObject.s_all.CopyTo(s_buffer);
			for (int i = 0; i < n; i++)
			{
				GameObject go = s_buffer[i];
				s_buffer[i] = null;
				if (go.m_destroyed || !go.m_activeSelf) { continue; }
				List<Component> comps = go.m_components;
				for (int j = 0; j < comps.Count; j++)
				{
					MonoBehaviour mb = comps[j] as MonoBehaviour;
					if ((object)mb == null || !mb.m_enableLive || mb.m_destroyed || mb.m_enabledPass == s_pass) { continue; }
					if (!mb.m_started && which != OnGUIMsg) { continue; }
					Messages m = mb.messages;
					MethodInfo method = which == UpdateMsg ? m.Update : which == FixedUpdateMsg ? m.FixedUpdate : which == LateUpdateMsg ? m.LateUpdate : m.OnGUI;
					if (method != null) { mb.Call(method, null); }
				}
			}
		}

		internal object Call(MethodInfo method, object[] args)
		{
			if (method == null) { return null; }
			try
			{
				return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}

		internal void CallWithArg(MethodInfo method, object arg)
		{
			if (method == null) { return; }
			ParameterInfo[] ps = method.GetParameters();
			if (ps.Length == 0) { Call(method, null); return; }
			Type p = ps[0].ParameterType;
			if (arg == null && p.IsValueType) { arg = Activator.CreateInstance(p); }
			Call(method, new object[] { arg });
		}

		/// SendMessage's receiving end; false when this behaviour has no method of that name.
		internal bool ReceiveMessage(string methodName, object value)
		{
			MethodInfo m = messages.Named(methodName, value);
			if (m == null) { return false; }
			CallWithArg(m, value);
			return true;
		}
		#endregion

		#region Coroutines
		public Coroutine StartCoroutine(IEnumerator routine) { return StartRoutine(routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = messages.Named(methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return StartRoutine((IEnumerator)Call(m, args), methodName);
		}

		Coroutine StartRoutine(IEnumerator routine, string methodName)
		{
			if (routine == null) { return null; }
			if (!m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(routine, this, methodName);
			Coroutine.s_running.Add(co);
			m_coroutineCount++;
			co.Step();
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			if (m_coroutineCount == 0) { return; }
			foreach (Coroutine co in Coroutine.s_running) { if (co.m_owner == this && co.m_name == methodName) { co.Finish(); } }
		}

		public void StopAllCoroutines()
		{
			if (m_coroutineCount == 0) { return; }
			foreach (Coroutine co in Coroutine.s_running) { if (co.m_owner == this) { co.Finish(); } }
		}
		#endregion
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> s_running = new List<Coroutine>();
		static readonly Predicate<Coroutine> s_isDone = c => c.m_done;
		internal static bool s_inEndOfFrame;

		internal readonly IEnumerator m_routine;
		internal readonly MonoBehaviour m_owner;
		internal readonly string m_name;
		internal bool m_done;
		int m_resumeFrame;
		double m_resumeTime;
		bool m_endOfFrame;
		Coroutine m_waitFor;

		internal Coroutine(IEnumerator routine, MonoBehaviour owner, string name)
		{
			m_routine = routine;
			m_owner = owner;
			m_name = name;
		}

		internal void Finish()
		{
			if (m_done) { return; }
			m_done = true;
			m_owner.m_coroutineCount--;
		}

		/// Runs the routine to its next yield and notes what it waits for.
		internal void Step()
		{
			m_waitFor = null;
			m_endOfFrame = false;
			bool more;
			try { more = m_routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (m_done) { return; }
			if (!more) { Finish(); return; }
			object y = m_routine.Current;
			m_resumeFrame = Time.frameCount + 1;
			m_resumeTime = 0;
			if (y is WaitForSeconds) { m_resumeTime = Time.s_time + ((WaitForSeconds)y).m_Seconds; }
			else if (y is WaitForEndOfFrame) { m_endOfFrame = true; m_resumeFrame = s_inEndOfFrame ? Time.frameCount + 1 : Time.frameCount; }
			else if (y is Coroutine) { m_waitFor = (Coroutine)y; }
		}

		/// Resumes every routine whose wait is over (the end-of-frame ones when endOfFrame).
		internal static void RunAll(bool endOfFrame)
		{
			s_inEndOfFrame = endOfFrame;
			int n = s_running.Count;
			for (int i = 0; i < n; i++)
			{
				Coroutine co = s_running[i];
				if (co.m_done || co.m_endOfFrame != endOfFrame || Time.frameCount < co.m_resumeFrame) { continue; }
				if (Time.s_time + 1e-6 < co.m_resumeTime) { continue; }
				if (co.m_waitFor != null && !co.m_waitFor.m_done) { continue; }
				co.Step();
			}
			s_inEndOfFrame = false;
			s_running.RemoveAll(s_isDone);
		}
	}

	/// The messages of one behaviour type, looked up once.
	internal sealed class Messages
	{
		static readonly Dictionary<Type, Messages> s_cache = new Dictionary<Type, Messages>();

		readonly Type m_type;
		internal readonly MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnGUI, OnApplicationPause;
		readonly Dictionary<string, MethodInfo[]> m_named = new Dictionary<string, MethodInfo[]>();

		internal static Messages Get(Type t)
		{
			Messages m;
			if (!s_cache.TryGetValue(t, out m)) { m = new Messages(t); s_cache[t] = m; }
			return m;
		}

		Messages(Type t)
		{
			m_type = t;
			Awake = Find("Awake", 0);
			OnEnable = Find("OnEnable", 0);
			Start = Find("Start", 0);
			Update = Find("Update", 0);
			FixedUpdate = Find("FixedUpdate", 0);
			LateUpdate = Find("LateUpdate", 0);
			OnDisable = Find("OnDisable", 0);
			OnDestroy = Find("OnDestroy", 0);
			OnGUI = Find("OnGUI", 0);
			OnApplicationPause = Find("OnApplicationPause", 1);
		}

		/// The most derived method of that name with argc parameters (any visibility), or null.
		MethodInfo Find(string name, int argc)
		{
			foreach (MethodInfo m in Candidates(name)) { if (m.GetParameters().Length == argc) { return m; } }
			return null;
		}

		MethodInfo[] Candidates(string name)
		{
			MethodInfo[] found;
			if (m_named.TryGetValue(name, out found)) { return found; }
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = m_type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) { list.Add(m); }
				}
			}
			found = list.ToArray();
			m_named[name] = found;
			return found;
		}

		/// The method SendMessage(name, value) calls: one taking the value if there is one, else one without parameters.
		internal MethodInfo Named(string name, object value)
		{
			MethodInfo[] c = Candidates(name);
			if (c.Length == 0) { return null; }
			if (c.Length == 1) { return c[0]; }
			foreach (MethodInfo m in c)
			{
				ParameterInfo[] p = m.GetParameters();
				if (value != null ? p.Length == 1 && p[0].ParameterType.IsInstanceOfType(value) : p.Length == 0) { return m; }
			}
			return c[0];
		}
	}
}
