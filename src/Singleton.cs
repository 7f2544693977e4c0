using UnityEngine;

/// <summary>
/// One shared component of type T. Instance is the live one: the object already in the scene, or
/// else a new GameObject named after T. Singleton&lt;T&gt;.Instance, T.Instance and the OG fields
/// all give that same object.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T s_instance;

	/// <summary>
	/// A destroyed instance counts as none, so the next call finds or makes a new one.
	/// </summary>
	public static T Instance {
		get {
			if (s_instance == null) {
				s_instance = Object.FindObjectOfType<T>();
				if (s_instance == null) {
					s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return s_instance;
		}
	}
}
