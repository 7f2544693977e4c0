using UnityEngine;

/// <summary>
/// Root component of a game scene; OGameMgr.GetCurrentGameScene returns it.
/// </summary>
public class OGameScene : MonoBehaviour {

	public virtual void Awake () {
	}
}
