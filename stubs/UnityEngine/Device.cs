// Stand-in for the engine (UnityEngine): the phone's side. AndroidJavaObject stands in for the
// Java plugins (alert, store, deep link, share): each call prints `[device] CLASS.METHOD(arg, arg)`
// to Console.Out and answers plainly. TouchScreenKeyboard keeps its text until the host types into it.
using System;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		string m_className;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Print(methodName, args);
		}

		/// <summary>
		/// The device answers the type's default (false, 0, null).
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			Print(methodName, args);
			return default(T);
		}

		public void Dispose()
		{
		}

		void Print(string methodName, object[] args)
		{
			Console.Out.WriteLine("[device] " + m_className + "." + methodName + "(" + FormatArgs(args) + ")");
		}

		internal static string FormatArgs(object[] args)
		{
			if (args == null)
			{
				return "";
			}

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < args.Length; i++)
			{
				if (i > 0)
				{
					sb.Append(", ");
				}
				object arg = args[i];
				if (arg == null)
				{
					sb.Append("null");
				}
				else if (arg is bool)
				{
					sb.Append((bool)arg ? "true" : "false");
				}
				else
				{
					sb.Append(Convert.ToString(arg, CultureInfo.InvariantCulture));
				}
			}
			return sb.ToString();
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default = 0,
	}

	/// <summary>
	/// The on-screen keyboard: keeps its text until the user (the host's Type) finishes it, which marks it done.
	/// </summary>
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard s_open;

		string m_text;
		bool m_done;

		TouchScreenKeyboard(string text)
		{
			m_text = text ?? "";
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection,
			bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			Console.Out.WriteLine("[device] TouchScreenKeyboard.Open(" + AndroidJavaObject.FormatArgs(new object[] { text, keyboardType }) + ")");
			s_open = new TouchScreenKeyboard(text);
			return s_open;
		}

		internal void Finish(string text)
		{
			m_text = text;
			m_done = true;
		}

		public string text
		{
			get { return m_text; }
		}

		public bool done
		{
			get { return m_done; }
		}
	}
}
