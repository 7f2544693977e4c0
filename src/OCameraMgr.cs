using UnityEngine;

/// <summary>
/// Sets up the main camera for the O-kit scenes.
/// </summary>
public static class OCameraMgr {

	/// <summary>
	/// Gives the main camera the game's orthographic size, OGameMgr.CAMERA_SIZE.
	/// </summary>
	public static void SetupCamera () {
		Camera camera = Camera.main;
		if (camera == null) {
			return;
		}
		camera.orthographicSize = Singleton<OGameMgr>.Instance.CAMERA_SIZE;
	}
}
