/*
 * Converts between tab-separated text and Hashtable. ParseToDict keeps string values,
 * ParseToDictWithType converts each value by a third type column, and ConvertToTSV writes
 * two-column lines back out.
 */
using UnityEngine;
using System.Collections;

public class TSVReader : MonoBehaviour {

	public static Hashtable ParseToDict(string text) {
		Hashtable dict = new Hashtable();
		// Splits on '\n' only, so a trailing newline gives an empty last line, which is logged as
		// invalid. With CRLF text, each last field keeps its '\r'.
		string[] lines = text.Split('\n');
		for(int i = 0; i < lines.Length; i++) {
			string[] keyAndValue = lines[i].Split('\t');
			if (keyAndValue.Length == 2) {
				// A later duplicate key overwrites the earlier value.
				if (dict.ContainsKey(keyAndValue[0])) {
					dict[keyAndValue[0]] = keyAndValue[1];
				} else {
					dict.Add(keyAndValue[0], keyAndValue[1]);
				}
			} else {
				Debug.LogError("TSVReader :: " + lines[i] + " is invalid.");
			}
		}
		return dict;
	}

	public static Hashtable ParseToDictWithType(string text) {
		Hashtable dict = new Hashtable();
		string[] lines = text.Split('\n');
		for(int i = 0; i < lines.Length; i++) {
			string[] keyAndValue = lines[i].Split('\t');
			// Needs at least three fields, and extra columns are ignored. For example,
			// "speed\t2.5\tfloat" stores the float 2.5. A CRLF line gives "float\r", which matches
			// no type, so the value stays a string. A duplicate key or an unparsable value throws.
			if (keyAndValue.Length < 3) {
				Debug.LogError("TSVReader :: " + lines[i] + " is invalid.");
				continue;
			}
			string type = keyAndValue[2];
			if (type == "bool") {
				dict.Add(keyAndValue[0], bool.Parse(keyAndValue[1]));
			} else if (type == "int") {
				dict.Add(keyAndValue[0], int.Parse(keyAndValue[1]));
			} else if (type == "float") {
				dict.Add(keyAndValue[0], float.Parse(keyAndValue[1]));
			} else {
				dict.Add(keyAndValue[0], keyAndValue[1]);
			}
		}
		return dict;
	}
	
	public static string ConvertToTSV(Hashtable dict) {
		string data = string.Empty;
		// Keys are cast to string and values written with their string form, one
		// newline-terminated line each, in the Hashtable's enumeration order.
		foreach (string key in dict.Keys) {
			data += key + "\t" + dict[key] + "\n";
		}
		return data;
	}

	public static void DebugDict(Hashtable dict) {
		foreach(DictionaryEntry entry in dict) {
			Debug.Log(entry.Key + ":" + entry.Value);
		}
	}

}
