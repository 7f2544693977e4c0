// Stand-in for LeanTween (the tweening library, 2.x API): LeanTween, LTDescr and LeanTweenType with
// only the members the game calls (LeanAudioOptions ships in src/). Tweens advance on scaled time
// (Time.deltaTime) once a frame when the engine stand-in raises Host.Tweens, so they freeze while
// Time.timeScale is 0; Host.Resetting drops them all.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
	linear,
	easeInOutSine,
	easeOutBack,
	once,
	clamp,
	pingPong
}

public class LTDescr
{
	// A tween on an object is dropped without firing once that object is destroyed.
	internal GameObject m_target;
	internal bool m_hasTarget;
	internal float m_time;
	internal float m_passed;
	internal float m_delay;
	internal LeanTweenType m_ease = LeanTweenType.linear;
	internal LeanTweenType m_loopType = LeanTweenType.once;
	internal int m_loopCount;
	internal bool m_reverse;
	internal bool m_started;
	internal bool m_removed;
	// Reads the start value once the delay has passed; then each update applies the eased ratio.
	internal Action m_init;
	internal Action<float> m_apply;
	internal Action<object> m_onComplete;

	public int id { get; internal set; }

	public LTDescr setEase(LeanTweenType easeType)
	{
		m_ease = easeType;
		return this;
	}

	public LTDescr setDelay(float delay)
	{
		m_delay = delay;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		m_onComplete = onComplete == null ? null : (Action<object>)(obj => onComplete());
		return this;
	}

	public LTDescr setOnComplete(Action<object> onComplete)
	{
		m_onComplete = onComplete;
		return this;
	}

	public LTDescr setLoopType(LeanTweenType loopType)
	{
		m_loopType = loopType;
		return this;
	}

	/// <summary>
	/// Number of legs (a ping-pong leg is one way); -1 or 0 loops forever. Keeps a ping-pong set before.
	/// </summary>
	public LTDescr setLoopCount(int loopCount)
	{
		if (m_loopType == LeanTweenType.once)
			m_loopType = LeanTweenType.clamp;
		m_loopCount = loopCount;
		return this;
	}

	public LTDescr setLoopPingPong()
	{
		m_loopType = LeanTweenType.pingPong;
		if (m_loopCount == 0)
			m_loopCount = -1;
		return this;
	}
}

public static class LeanTween
{
	const float EPSILON = 1e-4f;
	const float BACK_OVERSHOOT = 1.70158f;

	static readonly List<LTDescr> s_tweens = new List<LTDescr>();
	static int s_lastId;

	static LeanTween()
	{
		Host.Tweens += Update;
		Host.Resetting += () => {
			foreach (LTDescr tween in s_tweens)
				tween.m_removed = true;
			s_tweens.Clear();
		};
	}

	#region Tweens
	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Push(null, delayTime, null, null).setOnComplete(callback);
	}

	public static LTDescr delayedCall(float delayTime, Action<object> callback)
	{
		return Push(null, delayTime, null, null).setOnComplete(callback);
	}

	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action<object> callback)
	{
		return Push(gameObject, delayTime, null, null).setOnComplete(callback);
	}

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		return Push(gameObject, time, null, r => callOnUpdate(Lerp(from, to, r)));
	}

	public static LTDescr value(GameObject gameObject, Action<float, object> callOnUpdate, float from, float to, float time)
	{
		return Push(gameObject, time, null, r => callOnUpdate(Lerp(from, to, r), null));
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 from = to;
		return Push(gameObject, time, () => from = t.localScale, r => t.localScale = Lerp(from, to, r));
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 from = to;
		return Push(gameObject, time, () => from = t.localPosition, r => t.localPosition = Lerp(from, to, r));
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		return moveLocalAxis(gameObject, to, time, p => p.x, (p, v) => { p.x = v; return p; });
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		return moveLocalAxis(gameObject, to, time, p => p.y, (p, v) => { p.y = v; return p; });
	}

	public static LTDescr moveLocalZ(GameObject gameObject, float to, float time)
	{
		return moveLocalAxis(gameObject, to, time, p => p.z, (p, v) => { p.z = v; return p; });
	}

	/// <summary>
	/// Moves one axis of the local position, leaving the other two as they are each frame.
	/// </summary>
	static LTDescr moveLocalAxis(GameObject gameObject, float to, float time, Func<Vector3, float> get, Func<Vector3, float, Vector3> set)
	{
		Transform t = gameObject.transform;
		float from = to;
		return Push(gameObject, time, () => from = get(t.localPosition), r => t.localPosition = set(t.localPosition, Lerp(from, to, r)));
	}

	/// <summary>
	/// Turns the z euler angle the short way round, e.g. from 350 to 10 through 0.
	/// </summary>
	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		float from = to, end = to;
		return Push(gameObject, time, () => {
			from = t.eulerAngles.z;
			end = ClosestRot(from, to);
		}, r => {
			Vector3 angles = t.eulerAngles;
			angles.z = Lerp(from, end, r);
			t.eulerAngles = angles;
		});
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 from = to, end = to;
		return Push(gameObject, time, () => {
			from = t.localEulerAngles;
			end = new Vector3(ClosestRot(from.x, to.x), ClosestRot(from.y, to.y), ClosestRot(from.z, to.z));
		}, r => t.localEulerAngles = Lerp(from, end, r));
	}

	/// <summary>
	/// Fades the object's own SpriteRenderers, CanvasGroups and UI graphics (Text, Image), each from its
	/// alpha at the start.
	/// </summary>
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		SpriteRenderer[] sprites = null;
		CanvasGroup[] groups = null;
		Graphic[] graphics = null;
		float[] from = null;
		return Push(gameObject, time, () => {
			sprites = gameObject.GetComponents<SpriteRenderer>();
			groups = gameObject.GetComponents<CanvasGroup>();
			graphics = gameObject.GetComponents<Graphic>();
			from = new float[sprites.Length + groups.Length + graphics.Length];
			int i = 0;
			foreach (SpriteRenderer s in sprites) from[i++] = s.color.a;
			foreach (CanvasGroup g in groups) from[i++] = g.alpha;
			foreach (Graphic g in graphics) from[i++] = g.color.a;
		}, r => {
			int i = 0;
			foreach (SpriteRenderer s in sprites)
			{
				Color c = s.color;
				c.a = Lerp(from[i++], to, r);
				s.color = c;
			}
			foreach (CanvasGroup g in groups)
				g.alpha = Lerp(from[i++], to, r);
			foreach (Graphic g in graphics)
			{
				Color c = g.color;
				c.a = Lerp(from[i++], to, r);
				g.color = c;
			}
		});
	}
	#endregion

	#region Cancel
	/// <summary>
	/// Removes the tween with that id without firing it; an id that finished or was cancelled does nothing.
	/// </summary>
	public static void cancel(int uniqueId)
	{
		LTDescr tween = s_tweens.Find(t => t.id == uniqueId);
		if (tween != null)
			Remove(tween);
	}

	/// <summary>
	/// Removes every tween on that object without firing them, delayed calls given that object too.
	/// </summary>
	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr tween in s_tweens.ToArray())
		{
			if ((object)tween.m_target == (object)gameObject)
				Remove(tween);
		}
	}
	#endregion

	#region Update
	static LTDescr Push(GameObject target, float time, Action init, Action<float> apply)
	{
		LTDescr tween = new LTDescr();
		tween.id = ++s_lastId;
		tween.m_target = target;
		tween.m_hasTarget = (object)target != null;
		tween.m_time = time;
		tween.m_init = init;
		tween.m_apply = apply;
		s_tweens.Add(tween);
		return tween;
	}

	static void Remove(LTDescr tween)
	{
		tween.m_removed = true;
		s_tweens.Remove(tween);
	}

	/// <summary>
	/// Advances every tween by the scaled frame time. Tweens added by a callback start next frame.
	/// </summary>
	static void Update()
	{
		float frameTime = Time.deltaTime;
		if (frameTime <= 0f || s_tweens.Count == 0)
			return;

		foreach (LTDescr tween in s_tweens.ToArray())
		{
			if (tween.m_removed)
				continue;
			if (tween.m_hasTarget && tween.m_target == null)
			{
				Remove(tween);
				continue;
			}

			float dt = frameTime;
			if (tween.m_delay > 0f)
			{
				tween.m_delay -= dt;
				if (tween.m_delay > EPSILON)
					continue;
				dt = Math.Max(0f, -tween.m_delay);
				tween.m_delay = 0f;
			}
			if (!tween.m_started)
			{
				tween.m_started = true;
				if (tween.m_init != null)
					tween.m_init();
			}

			tween.m_passed += dt;
			bool legDone = tween.m_passed >= tween.m_time - EPSILON;
			float ratio = legDone ? 1f : tween.m_passed / tween.m_time;
			if (tween.m_apply != null)
				tween.m_apply(Ease(tween.m_ease, tween.m_reverse ? 1f - ratio : ratio));
			if (!legDone || tween.m_removed)
				continue;

			if (tween.m_loopType == LeanTweenType.once || tween.m_loopCount == 1)
			{
				Remove(tween);
				if (tween.m_onComplete != null)
					tween.m_onComplete(null);
			}
			else
			{
				if (tween.m_loopCount > 1)
					tween.m_loopCount--;
				tween.m_passed = 0f;
				if (tween.m_loopType == LeanTweenType.pingPong)
					tween.m_reverse = !tween.m_reverse;
			}
		}
	}

	static float Ease(LeanTweenType ease, float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeInOutSine:
				return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
			case LeanTweenType.easeOutBack:
				t -= 1f;
				return t * t * ((BACK_OVERSHOOT + 1f) * t + BACK_OVERSHOOT) + 1f;
			default:
				return t;
		}
	}

	static float Lerp(float from, float to, float ratio)
	{
		return from + (to - from) * ratio;
	}

	static Vector3 Lerp(Vector3 from, Vector3 to, float ratio)
	{
		return new Vector3(Lerp(from.x, to.x, ratio), Lerp(from.y, to.y, ratio), Lerp(from.z, to.z, ratio));
	}

	/// <summary>
	/// The target angle, or the same angle a turn lower or higher, whichever is nearest the start.
	/// </summary>
	static float ClosestRot(float from, float to)
	{
		float minusWhole = to - 360f;
		float plusWhole = to + 360f;
		float toDiff = Math.Abs(to - from);
		float minusDiff = Math.Abs(minusWhole - from);
		float plusDiff = Math.Abs(plusWhole - from);
		if (toDiff < minusDiff && toDiff < plusDiff)
			return to;
		return minusDiff < plusDiff ? minusWhole : plusWhole;
	}
	#endregion
}
