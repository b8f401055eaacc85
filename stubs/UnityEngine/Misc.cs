// Stand-in for the Unity engine: Time, Debug, PlayerPrefs, Application, LayerMask, Gizmos and the
// attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// A plain field that anything can set; in Unity deltaTime is read-only to scripts.
		/// </summary>
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		internal static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	// Typed values in memory; a value read as another type gives that type's default.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, string.Empty); }

		/// <summary>Forgets every saved value (host-facing).</summary>
		public static void DeleteAll() { values.Clear(); }

		static T Get<T>(string key, T fallback)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : fallback;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// Carried out at the end of the frame.
		public static void LoadLevel(string name) { Player.pendingLevel = name; }

		// No browser here: prints the address and keeps it for the host.
		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
			Player.OpenedURL = url;
		}

		public static void Quit() { Player.QuitRequested = true; }

		// No renderer: writes an empty placeholder file of that name.
		public static void CaptureScreenshot(string filename) { File.WriteAllBytes(filename, new byte[0]); }
	}

	public struct LayerMask
	{
		int _mask;

		public static implicit operator int(LayerMask mask) { return mask._mask; }
		public static implicit operator LayerMask(int mask) { return new LayerMask { _mask = mask }; }

		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		public static int NameToLayer(string layerName)
		{
			int index = Array.IndexOf(builtIn, layerName);
			if (index >= 0)
				return index;
			return layerName != null && Player.layers.TryGetValue(layerName, out index) ? index : -1;
		}
	}

	// Editor drawing: nothing is drawn here.
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped; Unity's RangeAttribute keeps them in its public min and max
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The text is dropped; Unity's HeaderAttribute keeps it in its public header field.
		/// </summary>
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type[] types;

		public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { types = new[] { requiredComponent, requiredComponent2 }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { types = new[] { requiredComponent, requiredComponent2, requiredComponent3 }; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class NotRenamedAttribute : Attribute { }

	public class NotConvertedAttribute : Attribute { }
}
