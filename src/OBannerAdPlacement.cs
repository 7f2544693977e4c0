/*
 * Banner placement choices; None is the enum's default value.
 */
using UnityEngine;

public enum OBannerAdPlacement
{
    None,   
    Top,
    Bottom
}
