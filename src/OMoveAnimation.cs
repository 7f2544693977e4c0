using UnityEngine;

public class OMoveAnimation : OAnimation
{
    public Vector3 positionInitial = Vector3.zero;
    public Vector3 positionTarget = Vector3.zero;

    /// <summary>
    /// reset any changes to the object made by the animation, often done to reset the animation
    /// </summary>
    public override void ResetAnimation()
    {
        // Both the reset and the tween use local position, relative to the parent.
        gameObject.transform.localPosition = positionInitial;
    }

    /// <summary>
    /// executes the animation
    /// </summary>
    public override void DoAnimation()
    {
        // Tweens from the current local position, so call ResetAnimation first to start from
        // positionInitial.
        ApplyBaseSettings(LeanTween.moveLocal(gameObject, positionTarget, animationDuration));
    }
}
