/*
 * Adds nothing to DoubleCoinsOverlay and keeps its powerup-gated visibility rule.
 */
using UnityEngine;

public class DoubleCoinsBannerOverlay : DoubleCoinsOverlay
{
}
