/*
 * In the editor outside play mode, reruns OCameraMgr.SetupCamera on every editor update.
 */
using UnityEngine;

[ExecuteInEditMode]
public class OEditModeMgr : MonoBehaviour {

	void Init() {
		OCameraMgr.SetupCamera();
	}

	void Update () {
		if( Application.isEditor && !Application.isPlaying ) {
			Init();
		}
    }

}
