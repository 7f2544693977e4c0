/*
 * Freezes and unfreezes play by setting Time.timeScale to 0 and back, and tells every object
 * tagged "World", with its children, through OnGamePaused or OnGameResumed messages. Pause saves
 * the current scale for Resume to restore, so calls must alternate. A second Pause would save 0.
 */
using UnityEngine;

public static class Game {

  private const string WORLD_OBJECT = "World";

  private const string ON_GAME_PAUSED_EVENT = "OnGamePaused";
  private const string ON_GAME_RESUMED_EVENT = "OnGameResumed";
  
  private static float _previousTimeScale;
  private static bool _isGamePaused;
  
  static Game() {
    _previousTimeScale = Time.timeScale;
  }
  
  public static bool IsGamePaused {
    get {
      return _isGamePaused;
    }
  }
  
  public static void Pause() {
	  _previousTimeScale = Time.timeScale;
	  Time.timeScale = 0;
	  
		_isGamePaused = true;

	  // DontRequireReceiver lets objects without a handler ignore the message instead of logging
	  // an error.
	  foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag(WORLD_OBJECT)) {
		  gameObject.BroadcastMessage(ON_GAME_PAUSED_EVENT, SendMessageOptions.DontRequireReceiver);
	  }

    if (OGRoot.enableGameLogs) {
      Debug.Log(string.Format("Game paused.\n\n"));
    }
	}
	
	public static void Resume() {
		_isGamePaused = false;
		
    // Receivers get OnGameResumed before the scale is restored, so they still see timeScale 0
    // while handling it.
    foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag(WORLD_OBJECT)) {
      gameObject.BroadcastMessage(ON_GAME_RESUMED_EVENT, SendMessageOptions.DontRequireReceiver);
    }
    Time.timeScale = _previousTimeScale;

    if (OGRoot.enableGameLogs) {
      Debug.Log(string.Format("Game resumed.\n\n"));
    }

	}

}
