/*
 * While the current egg is alive, sets the camera's x to this object's x plus m_xOffset each
 * frame. When the egg dies, it eases the camera toward the egg's x over 0.33 s. m_hasDied makes
 * that tween start only once.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
	public float m_xOffset;
	public GameObject m_egg;
	private bool m_hasDied;
	
	public void Reset () {
	}
	
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (SpinnyCar.Instance.CurrentEgg.IsAlive) {
			Vector3 cameraPosition = SpinnyCar.Instance.m_camera.transform.position;
			float eggX = gameObject.transform.position.x + m_xOffset;
			cameraPosition.x = eggX;
			SpinnyCar.Instance.m_camera.transform.position = cameraPosition;
		} else {
			if (m_hasDied) {
				return;
			}
			m_hasDied = true;
			LeanTween.moveLocalX(SpinnyCar.Instance.m_camera.gameObject, 
			                     SpinnyCar.Instance.CurrentEgg.transform.position.x, 
			                     0.33f).setEase(LeanTweenType.easeInOutSine);
		}
	}
}
