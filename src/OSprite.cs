/*
 * Applies the chosen SORTING_LAYER and sorting order to the renderer in Awake. In the editor
 * outside play mode it also does so on every Update, so inspector edits show at once.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(SpriteRenderer))]
public class OSprite : MonoBehaviour {

	public SORTING_LAYER m_sortingLayer;
	public int m_sortingOrder;

	// Use this for initialization
	void Awake () {
		Init();
	}

	void Init () {
		// Unity editor can't refresh its seralized fields
		switch(m_sortingLayer) {
		case SORTING_LAYER.DEFAULT:
			GetComponent<Renderer>().sortingLayerName = "Default";
			break;
		case SORTING_LAYER.UI:
			GetComponent<Renderer>().sortingLayerName = "UI";
			break;
		case SORTING_LAYER.POPUP:
			GetComponent<Renderer>().sortingLayerName = "Popup";
			break;
		case SORTING_LAYER.NOTIFICATION:
			GetComponent<Renderer>().sortingLayerName = "Notification";
			break;
		}
		GetComponent<Renderer>().sortingOrder = m_sortingOrder;
	}

	public void Update () {
		if( Application.isEditor && !Application.isPlaying ) {
			Init();
		}
	}

}
