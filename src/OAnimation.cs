using UnityEngine;

/// <summary>
/// A named tween on its object. Several can sit on one object and its children;
/// PlayAnimationsInChildren plays the ones of a given name, e.g. "fadein" or "fadeout".
/// </summary>
public abstract class OAnimation : MonoBehaviour {

	public string animationName;
	public float animationDuration = 0.5f;

	/// <summary>
	/// Puts the object back in its starting state.
	/// </summary>
	public virtual void ResetAnimation () {
	}

	/// <summary>
	/// Tweens the object from its current state to the end state.
	/// </summary>
	public virtual void DoAnimation () {
	}

	/// <summary>
	/// Applies the base settings of this animation to its tween: none are set, so it stays
	/// linear with no delay.
	/// </summary>
	protected LTDescr ApplyBaseSettings (LTDescr tween) {
		return tween;
	}

	/// <summary>
	/// Plays every animation of that name on root and below it, inactive objects included.
	/// </summary>
	public static void PlayAnimationsInChildren (GameObject root, string animationName) {
		if (root == null) {
			return;
		}
		foreach (OAnimation animation in root.GetComponentsInChildren<OAnimation>(true)) {
			if (animation.animationName == animationName) {
				animation.DoAnimation();
			}
		}
	}
}
