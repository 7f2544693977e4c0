/*
 * Maps SORTING_LAYER values to Unity sorting layer names; any unlisted value falls back to
 * "Default".
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour {
	public static string NameOf (SORTING_LAYER layer) {
		switch(layer) {
		case SORTING_LAYER.DEFAULT:
		default:
			return "Default";
		case SORTING_LAYER.UI:
			return "UI";
		case SORTING_LAYER.POPUP:
			return "Popup";
		case SORTING_LAYER.NOTIFICATION:
			return "Notification";
		}
	}
}
