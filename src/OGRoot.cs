using UnityEngine;

/// <summary>
/// The root component of the first scene. Its Awake starts the services and then the game's own
/// init, before any Start runs.
/// </summary>
public class OGRoot : MonoBehaviour {

    public static bool enableGameLogs;

    void Awake() {
        enableGameLogs = OGKey.EnableGameLogs;
        OG.Engine.InitPlugins();
        OG.EngineDmz.GameInit();
    }
}
