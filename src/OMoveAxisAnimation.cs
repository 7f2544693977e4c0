/*
 * Moves an object along one local axis and leaves the other two coordinates alone. ResetAnimation
 * writes positionInitial into the chosen axis, and DoAnimation starts a LeanTween move of that
 * axis to positionTarget over animationDuration, passing the tween to ApplyBaseSettings.
 */
using UnityEngine;

public class OMoveAxisAnimation : OAnimation
{
    public enum OMoveAxis
    {
        X,
        Y,
        Z
    }

    public OMoveAxis moveAxis;
    public float positionInitial;
    public float positionTarget;

    public override void ResetAnimation()
    {
        // Vector3 is a struct, so pos is a copy; the whole vector has to be written back to the
        // transform for the change to take effect.
        Vector3 pos = gameObject.transform.localPosition;
        switch (moveAxis)
        {
            case OMoveAxis.X:
                pos.x = positionInitial;
                break;
            case OMoveAxis.Y:
                pos.y = positionInitial;
                break;
            case OMoveAxis.Z:
                pos.z = positionInitial;
                break;
        }
        gameObject.transform.localPosition = pos;
    }

    public override void DoAnimation()
    {
        switch (moveAxis)
        {
            case OMoveAxis.X:
                ApplyBaseSettings(LeanTween.moveLocalX(gameObject, positionTarget, animationDuration));
                break;
            case OMoveAxis.Y:
                ApplyBaseSettings(LeanTween.moveLocalY(gameObject, positionTarget, animationDuration));
                break;
            case OMoveAxis.Z:
                ApplyBaseSettings(LeanTween.moveLocalZ(gameObject, positionTarget, animationDuration));
                break;
        }
    }
}
