// Stand-in for the Unity engine: Input, Screen and IMGUI (GUI, GUILayout, GUISkin), fed by the host
// through Player for one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { A, S, X, Space, Escape, Keypad0, Keypad1 }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly List<Touch> touches = new List<Touch>();

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static float GetAxisRaw(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}
		/// <summary>
		/// GetAxis returns the raw value, unlike Unity, which smooths keyboard axes.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 960 by 640 in this stub, unlike Unity, which reports the real size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static int sleepTimeout { get; set; }
	}

	public class GUISkin : Object
	{
	}

	public static class GUI
	{
		internal static Vector2? click;
		internal static string typed = string.Empty;
		internal static int controlId;
		internal static int focusedId = -1;

		public static GUISkin skin { get; set; }

		public static bool Button(Rect position, string text)
		{
			controlId++;
			return click.HasValue && position.Contains(click.Value);
		}
	}

	public class GUILayoutOption
	{
		internal float width;
	}

	public static class GUILayout
	{
		internal const float height = 20f, defaultWidth = 100f;
		internal static float y;

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }

		static Rect Next(GUILayoutOption[] options)
		{
			Rect r = new Rect(0f, y, options.Length > 0 ? options[0].width : defaultWidth, height);
			y += height;
			return r;
		}

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Next(options), text); }

		public static void Label(string text, params GUILayoutOption[] options)
		{
			Next(options);
			Player.Labels.Add(text);
		}

		// Takes focus on a click inside, loses it on a click elsewhere, and appends typed text while
		// focused.
		public static string TextField(string text, params GUILayoutOption[] options)
		{
			Rect r = Next(options);
			int id = ++GUI.controlId;
			if (GUI.click.HasValue)
				GUI.focusedId = r.Contains(GUI.click.Value) ? id : GUI.focusedId == id ? -1 : GUI.focusedId;
			return GUI.focusedId == id ? text + GUI.typed : text;
		}
	}
}
