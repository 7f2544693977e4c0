// Stand-in for the engine (UnityEngine): Object — names, lifetime (a destroyed object equals null),
// Instantiate (deep copy of a hierarchy, references inside it remapped onto the copy), Destroy, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;
		internal string m_name = "";

		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null && (object)c.m_gameObject != null ? c.m_gameObject.m_name : m_name;
			}
			set
			{
				Component c = this as Component;
				if (c != null && (object)c.m_gameObject != null) { c.m_gameObject.m_name = value; } else { m_name = value; }
			}
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null && (object)b == null) { return true; }
			if ((object)b == null) { return a.m_destroyed; }
			if ((object)a == null) { return b.m_destroyed; }
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		#region Destroy
		struct Pending { public Object obj; public double time; }
		static readonly List<Pending> s_pendingDestroys = new List<Pending>();

		/// Destroys the object at the end of the current frame.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// Destroys the object at the end of the frame after t seconds of scaled time.
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) { return; }
			s_pendingDestroys.Add(new Pending { obj = obj, time = Time.s_time + t });
		}

		/// Called by the host at the end of each frame.
		internal static void ProcessDestroys()
		{
			if (s_pendingDestroys.Count == 0) { return; }
			List<Pending> due = null;
			for (int i = s_pendingDestroys.Count - 1; i >= 0; i--)
			{
				if (s_pendingDestroys[i].time <= Time.s_time + 1e-6)
				{
					if (due == null) { due = new List<Pending>(); }
					due.Add(s_pendingDestroys[i]);
					s_pendingDestroys.RemoveAt(i);
				}
			}
			if (due == null) { return; }
			for (int i = due.Count - 1; i >= 0; i--) { DestroyNow(due[i].obj); }
		}

		internal static void ClearPendingDestroys() { s_pendingDestroys.Clear(); }

		internal static void DestroyNow(Object obj)
		{
			if (IsNull(obj)) { return; }
			GameObject go = obj as GameObject;
			if (go != null) { go.DestroyTree(); return; }
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				c.gameObject.RemoveComponent(c);
				return;
			}
			obj.m_destroyed = true;
		}
		#endregion

		#region Find
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			List<GameObject> all = GameObject.s_all;
			for (int i = 0; i < all.Count; i++)
			{
				GameObject go = all[i];
				if (!go.activeInHierarchy) { continue; }
				if (type.IsInstanceOfType(go)) { return go; }
				Component c = go.GetComponent(type);
				if ((object)c != null) { return c; }
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			List<GameObject> all = GameObject.s_all;
			for (int i = 0; i < all.Count; i++)
			{
				GameObject go = all[i];
				if (!go.activeInHierarchy) { continue; }
				if (go is T g) { found.Add(g); }
				foreach (Component c in go.m_components) { if (c is T t && !c.m_destroyed) { found.Add(t); } }
			}
			return found.ToArray();
		}
		#endregion

		#region Instantiate
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		/// Copies a GameObject (or a component's GameObject) with its children and components; returns the copy
		/// of what was passed. Other objects are copied member by member. Null gives null.
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) { return null; }
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component) { srcRoot = ((Component)original).gameObject; }
			if (srcRoot == null)
			{
				// This is only a shallow copy, so reference fields such as lists and arrays stay
				// shared with the original. Unity copies such an object through serialization
				// instead, so serialized collections get their own copies and non-serialized
				// fields are not carried over.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CloneTree(srcRoot, null, map, sources);
			foreach (Component src in sources)
			{
				Component dst = (Component)map[src];
				if (src is Behaviour) { ((Behaviour)dst).m_enabled = ((Behaviour)src).m_enabled; }
				if (src is Transform) { continue; }
				CopyFields(src, dst, map, 0);
			}
			root.m_name = srcRoot.m_name + "(Clone)";
			root.m_activeSelf = srcRoot.m_activeSelf;
			if (root.m_activeSelf) { GameObject.ActivateTree(root); }
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject go = new GameObject(src.m_name, src.transform.GetType(), parent);
			go.m_tag = src.m_tag;
			go.layer = src.layer;
			map[src] = go;
			Transform st = src.transform, dt = go.transform;
			dt.m_localPosition = st.m_localPosition;
			dt.m_localEuler = st.m_localEuler;
			dt.m_localScale = st.m_localScale;
			foreach (Component c in src.m_components)
			{
				if (c.m_destroyed) { continue; }
				Component copy = c is Transform ? dt : go.CreateComponent(c.GetType());
				map[c] = copy;
				sources.Add(c);
			}
			if (parent != null) { go.m_activeSelf = src.m_activeSelf; }
			foreach (Transform child in st.m_children.ToArray()) { CloneTree(child.gameObject, dt, map, sources); }
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly s_engine = typeof(Object).Assembly;

		static bool IsBaseType(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(ValueType);
		}

		/// The fields the engine serializes: on the game's types the public or [SerializeField] ones of
		/// serializable types; on the engine's own types every field that is not [NonSerialized].
		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] result;
			if (s_fields.TryGetValue(type, out result)) { return result; }
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && !IsBaseType(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) { continue; }
					if (t.Assembly != s_engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))) { continue; }
					list.Add(f);
				}
			}
			result = list.ToArray();
			s_fields[type] = result;
			return result;
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray) { return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType()); }
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { return IsSerializableElement(t.GetGenericArguments()[0]); }
			return IsSerializableElement(t);
		}

		static bool IsSerializableElement(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) { return true; }
			if (t.IsArray || t.IsInterface || t.IsAbstract || t.IsGenericType || t == typeof(object) || t == typeof(decimal)) { return false; }
			if (t.Assembly == s_engine) { return t.IsValueType; }
			return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) { return null; }
			object mapped;
			if (v is Object) { return map.TryGetValue(v, out mapped) ? mapped : v; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) { return v; }
			if (depth > 8) { return null; }
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i); }
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)v;
				IList copy = (IList)Activator.CreateInstance(t, list.Count);
				foreach (object item in list) { copy.Add(CopyValue(item, map, depth + 1)); }
				return copy;
			}
			Delegate d = v as Delegate;
			if (d != null)
			{
				if (d.Target is Object && map.TryGetValue(d.Target, out mapped) && d.GetInvocationList().Length == 1)
				{
					return Delegate.CreateDelegate(t, mapped, d.Method);
				}
				return v;
			}
			if (t.IsValueType && t.Assembly == s_engine) { return v; }
			if (t.Assembly == s_engine || t.IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}
		#endregion
	}
}
