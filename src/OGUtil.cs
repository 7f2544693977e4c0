using UnityEngine;

/// <summary>
/// Small helpers shared by the OG services.
/// </summary>
public static class OGUtil {

	/// <summary>
	/// The value with leading zeros up to the width: PadZero(30, 5) is "00030".
	/// </summary>
	public static string PadZero (int value, int width) {
		return value.ToString("D" + width);
	}

	/// <summary>
	/// Splits a remote config list such as "{120,120,-1}" into its entries; trimEntries also strips
	/// the spaces around each. Null or "{}" gives an empty array.
	/// </summary>
	public static string[] ConvertStringtoStringArray (string listLikeBraces, bool trimEntries = false) {
		if (string.IsNullOrEmpty(listLikeBraces)) {
			return new string[0];
		}
		string list = listLikeBraces.Trim();
		if (list.StartsWith("{")) {
			list = list.Substring(1);
		}
		if (list.EndsWith("}")) {
			list = list.Substring(0, list.Length - 1);
		}
		if (list.Length == 0) {
			return new string[0];
		}
		string[] entries = list.Split(',');
		if (trimEntries) {
			for (int i = 0; i < entries.Length; i++) {
				entries[i] = entries[i].Trim();
			}
		}
		return entries;
	}

	/// <summary>
	/// The first bound not below the value, from bounds in ascending order; the last bound when the
	/// value is above them all. With bounds {5, 10, 20}, 7 gives 10 and 25 gives 20.
	/// </summary>
	public static int RoundUpToNearestNumber (int value, int[] bounds) {
		for (int i = 0; i < bounds.Length; i++) {
			if (value <= bounds[i]) {
				return bounds[i];
			}
		}
		return bounds[bounds.Length - 1];
	}

	/// <summary>
	/// Writes the status line of the backdoor panel.
	/// </summary>
	public static void SendStatusToBackdoor (string status) {
		OG.Backdoor.SetStatus(status);
	}
}
