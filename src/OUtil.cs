/*
 * Static helpers that encode a texture as Base64 PNG, render a camera into a 1024×1024 texture,
 * save a texture as PNG under persistentDataPath, and check reachability. getBytesForCameraTexture
 * chains the capture and the encoding.
 */
using UnityEngine;
using System.IO;

public class OUtil : MonoBehaviour {

	public static string getByteForTexture(Texture2D photo) {
		// Only these four formats are encoded; any other format is logged and yields an empty
		// string.
		if(photo.format == TextureFormat.ARGB32 || photo.format == TextureFormat.RGBA32 || photo.format == TextureFormat.RGB24 || photo.format == TextureFormat.Alpha8) {
			byte[] imageBytes = photo.EncodeToPNG();
			string theDataString = System.Convert.ToBase64String(imageBytes);
			Debug.Log("OUtil :: getByteForTexture " + theDataString);
			return theDataString;
		} else {
			Debug.Log("OUtil :: Texture format needs to be ARGB32, RGBA32, RGB24 or Alpha8");
			return string.Empty;
		}
	}

	public static Texture2D getCameraTexture(Camera cam) {
		Debug.Log("OUtil :: getCameraTexture");
		// Replaces the camera's target with a new 1024×1024 texture that has a 24-bit depth
		// buffer.
		cam.targetTexture = new RenderTexture(1024, 1024, 24);
		RenderTexture.active = cam.targetTexture;
		cam.Render();
		// This constructor's default format is RGBA32, which getByteForTexture accepts.
		Texture2D image = new Texture2D(cam.targetTexture.width, cam.targetTexture.height);
		// ReadPixels copies from RenderTexture.active, which is why the target was made active
		// above.
		image.ReadPixels(new Rect(0, 0, cam.targetTexture.width, cam.targetTexture.height), 0, 0);
		image.Apply();
		// Clears both the active render texture and the camera target, so later frames render to
		// the screen again, and frees the render texture.
		RenderTexture.active = null;
		Destroy(cam.targetTexture);
		cam.targetTexture = null;
		return image;
	}

	public static string getBytesForCameraTexture(Camera cam) {
		Debug.Log("OUtil :: getBytesForCameraTexture");
		return getByteForTexture(getCameraTexture(cam));
	}

	public static void saveTexture(Texture2D texture, string fileName) {
		Debug.Log("OUtil :: saveTexture");
		byte[] bytes = texture.EncodeToPNG();
		// The file name is appended after "/"; File.WriteAllBytes overwrites any existing file.
		string path = Application.persistentDataPath + "/" + fileName;
		File.WriteAllBytes(path, bytes);
	}

    public static bool IsInternetAvailable() {
        bool isInternetAvailable = false;
        // Only local-area (Wi-Fi or cable) reachability returns true; carrier data returns false.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) { isInternetAvailable = true; }
        return isInternetAvailable;
    }

}
