using UnityEngine;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Helpers for the key classes OGKeyTech and OGKey.
/// </summary>
public static class OGKeyUtil {

	/// <summary>
	/// Runs the static initializers of the keys now, before any service reads them, so a bad key
	/// fails here.
	/// </summary>
	public static void Init () {
		RuntimeHelpers.RunClassConstructor(typeof(OGKeyTech).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(OGKey).TypeHandle);
	}

	/// <summary>
	/// Logs every public static key of OGKeyTech and OGKey as "Class.Name = value", in one log.
	/// </summary>
	public static void _PrintOGConstant () {
		StringBuilder text = new StringBuilder("OGConstant:");
		foreach (System.Type type in new System.Type[] { typeof(OGKeyTech), typeof(OGKey) }) {
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)) {
				text.AppendFormat("\n{0}.{1} = {2}", type.Name, field.Name, FormatValue(field.GetValue(null)));
			}
		}
		Debug.Log(text.ToString());
		OGUtil.SendStatusToBackdoor("OGConstant printed to the log");
	}

	/// <summary>
	/// Logs an error for each object holding a component whose script is missing.
	/// </summary>
	public static void FindMissingScriptInAllGameObjects () {
		foreach (Transform transform in Object.FindObjectsOfType<Transform>()) {
			foreach (Component component in transform.gameObject.GetComponents<Component>()) {
				if (component == null) {
					Debug.LogError("Missing script on " + transform.gameObject.name);
				}
			}
		}
	}

	/// <summary>
	/// Lists of numbers or strings print as "{a, b}"; lists of other objects as "Type[count]".
	/// </summary>
	private static string FormatValue (object value) {
		if (value == null) {
			return "null";
		}
		if (value is string || !(value is IEnumerable)) {
			return value.ToString();
		}
		StringBuilder text = new StringBuilder();
		int count = 0;
		string typeName = null;
		foreach (object item in (IEnumerable)value) {
			if (item != null && !(item is string) && !item.GetType().IsPrimitive) {
				typeName = item.GetType().Name;
			}
			text.Append(count == 0 ? "" : ", ").Append(item);
			count++;
		}
		if (typeName != null) {
			return typeName + "[" + count + "]";
		}
		return "{" + text + "}";
	}
}
