// Stand-in for the engine (UnityEngine): Transform and RectTransform — hierarchy, local and world position,
// euler angles and scale. World values compose the parents' position, z rotation and scale (a 2D game).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Vector3 m_localEuler;
		internal Vector3 m_localScale = new Vector3(1f, 1f, 1f);

		protected Transform() { }

		#region Hierarchy
		/// Setting keeps the world position, as in the engine.
		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == m_parent || m_destroyed) { return; }
			for (Transform t = p; t != null; t = t.m_parent)
			{
				if (t == this) { Debug.LogError("Can't make '" + name + "' a child of itself or of its children."); return; }
			}
			Vector3 wp = position, we = eulerAngles, ws = lossyScale;
			bool was = m_gameObject.activeInHierarchy;
			if (m_parent != null) { m_parent.m_children.Remove(this); }
			m_parent = p;
			if (p != null) { p.m_children.Add(this); }
			if (worldPositionStays)
			{
				position = wp;
				Vector3 pe = p != null ? p.eulerAngles : Vector3.zero;
				m_localEuler = we - pe;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			bool now = m_gameObject.activeInHierarchy;
			if (was != now)
			{
				if (now) { GameObject.ActivateTree(m_gameObject); } else { GameObject.DeactivateTree(m_gameObject); }
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_parent != null) { t = t.m_parent; }
				return t;
			}
		}

		/// A child by name, or a path "a/b" below this transform.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_children) { if (c.m_gameObject.m_name == part) { next = c; break; } }
				if (next == null) { return null; }
				t = next;
			}
			return t;
		}

		/// <summary>
		/// Walks a copy of the child list, so reparenting or removing children inside a foreach
		/// still visits every original child. Unity's enumerator reads the live list by index and
		/// can skip some.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
		#endregion

		#region Position, rotation, scale
		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 localEulerAngles { get { return Normalize(m_localEuler); } set { m_localEuler = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Vector3 position
		{
			get { return m_parent != null ? m_parent.TransformPoint(m_localPosition) : m_localPosition; }
			set { m_localPosition = m_parent != null ? m_parent.InverseTransformPoint(value) : value; }
		}

		public Vector3 eulerAngles
		{
			get { return Normalize(WorldEuler()); }
			set { m_localEuler = m_parent != null ? value - m_parent.WorldEuler() : value; }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = m_localScale;
				for (Transform t = m_parent; t != null; t = t.m_parent) { s = Vector3.Scale(s, t.m_localScale); }
				return s;
			}
		}

		public Vector3 right { get { return RotateZ(Vector3.right, WorldEuler().z); } }

		/// A point in this transform's local space to world space.
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = RotateZ(Vector3.Scale(p, m_localScale), m_localEuler.z) + m_localPosition;
			return m_parent != null ? m_parent.TransformPoint(v) : v;
		}

		/// A world point to this transform's local space.
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = (m_parent != null ? m_parent.InverseTransformPoint(p) : p) - m_localPosition;
			v = RotateZ(v, -m_localEuler.z);
			return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
		}

		Vector3 WorldEuler()
		{
			Vector3 e = m_localEuler;
			for (Transform t = m_parent; t != null; t = t.m_parent) { e += t.m_localEuler; }
			return e;
		}

		static Vector3 RotateZ(Vector3 v, float degrees)
		{
			if (degrees == 0f) { return v; }
			double r = degrees * Math.PI / 180.0, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		static Vector3 Normalize(Vector3 e) { return new Vector3(Angle(e.x), Angle(e.y), Angle(e.z)); }

		static float Angle(float a)
		{
			a %= 360f;
			if (a < 0f) { a += 360f; }
			return a >= 360f ? 0f : a;
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		#endregion
	}

	/// <summary>
	/// Carries none of Unity's rect data (anchors, pivot, size), so it behaves as a plain
	/// Transform.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		RectTransform() { }
	}
}
