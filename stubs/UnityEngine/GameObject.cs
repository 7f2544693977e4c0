// Stand-in for the engine (UnityEngine): GameObject — components, hierarchy activation (Awake/OnEnable/OnDisable
// fired synchronously), tags, layers, Find, SendMessage/BroadcastMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		/// Every live GameObject, in creation order.
		internal static readonly List<GameObject> s_all = new List<GameObject>();

		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal string m_tag = "Untagged";
		Transform m_transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Init(typeof(Transform), null);
		}

		/// An inactive object under parent, for Instantiate.
		internal GameObject(string name, Type transformType, Transform parent)
		{
			this.name = name;
			m_activeSelf = false;
			Init(transformType, parent);
		}

		void Init(Type transformType, Transform parent)
		{
			m_transform = (Transform)Activator.CreateInstance(transformType, true);
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (parent != null) { m_transform.m_parent = parent; parent.m_children.Add(m_transform); }
			s_all.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, and null becomes "Untagged"; Unity throws when the
		/// tag is not defined in the project's tag list.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }

		#region Activation
		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent) { if (!t.m_gameObject.m_activeSelf) { return false; } }
				return !m_destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value || m_destroyed) { return; }
			bool was = activeInHierarchy;
			m_activeSelf = value;
			bool now = activeInHierarchy;
			if (was == now) { return; }
			if (now) { ActivateTree(this); } else { DeactivateTree(this); }
		}

		/// Awake (first time) and OnEnable on every behaviour of an object that has just become active, then its children.
		internal static void ActivateTree(GameObject go)
		{
			Component[] comps = go.m_components.ToArray();
			foreach (Component c in comps)
			{
				if (!go.activeInHierarchy) { return; }
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null) { mb.AwakeAndEnable(); }
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
			{
				if (child.m_gameObject.m_activeSelf && child.m_gameObject.activeInHierarchy && child.m_parent == go.m_transform) { ActivateTree(child.m_gameObject); }
			}
		}

		/// OnDisable on every enabled behaviour of an object that has just become inactive, then its children;
		/// their coroutines stop.
		internal static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null) { mb.StopAllCoroutines(); mb.Disable(); }
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
			{
				if (child.m_gameObject.m_activeSelf && child.m_parent == go.m_transform) { DeactivateTree(child.m_gameObject); }
			}
		}

		/// OnDisable, then OnDestroy, on this object and its children; they leave the hierarchy and s_all.
		internal void DestroyTree()
		{
			if (m_destroyed) { return; }
			if (activeInHierarchy) { DeactivateTree(this); }
			DestroyMarked();
			if (m_transform.m_parent != null) { m_transform.m_parent.m_children.Remove(m_transform); m_transform.m_parent = null; }
		}

		void DestroyMarked()
		{
			m_destroyed = true;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null) { mb.StopAllCoroutines(); mb.CallOnDestroy(); }
				c.m_destroyed = true;
			}
			foreach (Transform child in m_transform.m_children.ToArray()) { child.m_gameObject.DestroyMarked(); }
			s_all.Remove(this);
		}

		internal void RemoveComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				mb.StopAllCoroutines();
				mb.Disable();
				mb.CallOnDestroy();
			}
			c.m_destroyed = true;
			m_components.Remove(c);
		}
		#endregion

		#region Components
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// Adds the [RequireComponent] types first; Awake/OnEnable run at once when the object is active.
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type r = req.m_Type0;
				if (r != null && !r.IsAbstract && (object)GetComponent(r) == null) { AddComponent(r); }
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(m_transform)) { return m_transform; }
				ReplaceTransform(type);
				return m_transform;
			}
			Component c = CreateComponent(type);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && activeInHierarchy) { mb.AwakeAndEnable(); }
			return c;
		}

		internal Component CreateComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			return c;
		}

		/// AddComponent<RectTransform>() replaces the plain Transform, keeping its place in the hierarchy.
		void ReplaceTransform(Type type)
		{
			Transform old = m_transform;
			Transform t = (Transform)Activator.CreateInstance(type, true);
			t.m_gameObject = this;
			t.m_localPosition = old.m_localPosition;
			t.m_localEuler = old.m_localEuler;
			t.m_localScale = old.m_localScale;
			t.m_parent = old.m_parent;
			if (t.m_parent != null) { t.m_parent.m_children[t.m_parent.m_children.IndexOf(old)] = t; }
			foreach (Transform child in old.m_children) { child.m_parent = t; t.m_children.Add(child); }
			old.m_children.Clear();
			old.m_destroyed = true;
			m_components[0] = t;
			m_transform = t;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components) { if (c is T t && !c.m_destroyed) { return t; } }
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) { if (type.IsInstanceOfType(c) && !c.m_destroyed) { return c; } }
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components) { if (c is T t && !c.m_destroyed) { list.Add(t); } }
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) { return default(T); }
			T found = GetComponent<T>();
			if (found != null) { return found; }
			foreach (Transform child in m_transform.m_children)
			{
				if (!includeInactive && !child.m_gameObject.m_activeSelf) { continue; }
				found = child.m_gameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null) { return found; }
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy) { CollectInChildren(list, includeInactive); }
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			foreach (Component c in m_components) { if (c is T t && !c.m_destroyed) { list.Add(t); } }
			foreach (Transform child in m_transform.m_children)
			{
				if (includeInactive || child.m_gameObject.m_activeSelf) { child.m_gameObject.CollectInChildren(list, includeInactive); }
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
			{
				if (!t.m_gameObject.activeInHierarchy) { continue; }
				T found = t.m_gameObject.GetComponent<T>();
				if (found != null) { return found; }
			}
			return default(T);
		}
		#endregion

		#region Find
		/// The first active object with that name ("a/b" walks a path from a root object).
		public static GameObject Find(string name)
		{
			if (name == null) { return null; }
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject go in s_all)
				{
					if (go.m_transform.m_parent != null || go.m_name != parts[0]) { continue; }
					Transform t = go.m_transform;
					for (int i = 1; i < parts.Length && t != null; i++) { t = t.Find(parts[i]); }
					if (t != null && t.m_gameObject.activeInHierarchy) { return t.m_gameObject; }
				}
				return null;
			}
			foreach (GameObject go in s_all) { if (go.m_name == name && go.activeInHierarchy) { return go; } }
			return null;
		}

		/// <summary>
		/// An unknown tag gives an empty array in this stub, unlike Unity, which throws when the
		/// tag is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_all) { if (go.m_tag == tag && go.activeInHierarchy) { list.Add(go); } }
			return list.ToArray();
		}
		#endregion

		#region Messages
		/// Calls every method of that name (any visibility, 0 or 1 parameter) on the enabled behaviours of this object.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool any = false;
			foreach (Transform t in GetComponentsInChildren<Transform>(false)) { any |= t.m_gameObject.Deliver(methodName, parameter); }
			if (!any && options == SendMessageOptions.RequireReceiver) { Debug.LogError("BroadcastMessage " + methodName + " has no receiver!"); }
		}

		bool Deliver(string methodName, object value)
		{
			if (!activeInHierarchy) { return false; }
			bool any = false;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				// Disabled behaviours are skipped here, so SendMessage and BroadcastMessage never
				// reach them; Unity still calls the method on disabled scripts of an active
				// object.
				if ((object)mb == null || !mb.m_enabled || mb.m_destroyed) { continue; }
				any |= mb.ReceiveMessage(methodName, value);
			}
			return any;
		}
		#endregion
	}
}
