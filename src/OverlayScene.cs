/*
 * Marks scenes that SceneMgr keeps in its separate overlay list; adds nothing to BaseScene.
 */
using UnityEngine;

public class OverlayScene : BaseScene
{
}
