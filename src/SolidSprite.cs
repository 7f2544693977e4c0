/*
 * Lazily builds, once per run, a 32×32 white texture in Repeat mode and a sprite over it with a
 * centered pivot and 32 pixels per unit. The sprite is therefore one world unit square and can be
 * tinted to any color.
 */
using UnityEngine;
using System.IO;

public class SolidSprite : MonoBehaviour {

	private const int texWidth = 32;
	private static Texture2D _texture = null;
	private static Texture2D texture {
		get {
			if(_texture == null) {
				Texture2D tex = new Texture2D(texWidth, texWidth, TextureFormat.RGBA32, true);
				tex.wrapMode = TextureWrapMode.Repeat;
				for (int i = 0; i <= texWidth; i++) {
					for (int j = 0; j <= texWidth; j++) {
						tex.SetPixel(j, i, Color.white);
					}
				}
				tex.Apply();
				_texture = tex;
			}
			return _texture;
		}
	}

	private static Sprite _sprite;
	public static Sprite sprite {
		get {
			if(_sprite == null) {
				_sprite = Sprite.Create(texture, new Rect(0, 0, texWidth, texWidth), new Vector2(.5f, .5f), texWidth);
			}
			return _sprite;
		}
	}

}
