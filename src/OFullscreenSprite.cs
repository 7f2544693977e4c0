/*
 * Creates a new GameObject showing the solid white sprite, tinted with the given color, scaled
 * from OGameMgr's CAMERA_SIZE and placed on the given sorting layer and order. Start and Update
 * are empty.
 */
using UnityEngine;

public class OFullscreenSprite : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static GameObject InstantiateFullscreenSprite(string name, Color color, string sortingLayerName = "Default", int sortingOrder = 0) {
		GameObject fullscreenSprite = new GameObject(name);
		// SolidSprite is one world unit square, so the result is 4×CAMERA_SIZE units wide and
		// high; a size of 5 gives a 20-unit square.
		fullscreenSprite.transform.localScale = new Vector3(Singleton<OGameMgr>.Instance.CAMERA_SIZE * 4, Singleton<OGameMgr>.Instance.CAMERA_SIZE * 4);
		SpriteRenderer spriteRenderer = fullscreenSprite.AddComponent<SpriteRenderer>();
		spriteRenderer.sprite = SolidSprite.sprite;
		spriteRenderer.color = color;
		spriteRenderer.sortingLayerName = sortingLayerName;
		spriteRenderer.sortingOrder = sortingOrder;
		return fullscreenSprite;
	}

}
