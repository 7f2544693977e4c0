// Stand-in for the engine (UnityEngine.UI, UnityEngine.Events): uGUI as data — Text, Image, Button with its
// onClick event, CanvasGroup. Nothing is drawn; the host reads the texts and invokes the buttons.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> m_calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_calls.Add(call); }

		/// Calls every listener in the order they were added.
		public void Invoke()
		{
			foreach (UnityAction call in m_calls.ToArray()) { call(); }
		}
	}
}

namespace UnityEngine
{
	/// Fades and blocks the uGUI elements below it.
	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string m_text = "";

		public string text { get { return m_text; } set { m_text = value ?? ""; } }
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;

		/// interactable, and no enabled CanvasGroup above blocks interaction.
		public bool IsInteractable()
		{
			if (!interactable) { return false; }
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
				{
					if (!g.enabled) { continue; }
					if (!g.interactable) { return false; }
					if (g.ignoreParentGroups) { return true; }
				}
			}
			return true;
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}
}
