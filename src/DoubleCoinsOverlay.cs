/*
 * Shows only while an allowed scene is visible and the double-coins powerup is enabled.
 */
using UnityEngine;

public class DoubleCoinsOverlay : SceneOverlay
{
	protected override bool ShouldEnableOverlay()
	{
		return base.ShouldEnableOverlay() && Singleton<DoubleCoinsMgr>.Instance.IsPowerupEnabled;
	}
}
