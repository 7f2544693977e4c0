/*
 * Cancels a tween by its id and nulls the caller's reference; a null reference is left alone.
 */
using UnityEngine;

public class TweenUtil
{
    public static void Cancel(ref LTDescr tween)
    {
        if (tween != null)
        {
            LeanTween.cancel(tween.id);
            tween = null;
        }
    }
}
