// Stand-in for the Unity engine: the player loop, the host-facing side of the stand-in. The host
// (the example or a test) registers scene builders, takes prefabs out of the scene, sets input and
// runs frames in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Coroutine, string>> invokes = new List<KeyValuePair<Coroutine, string>>();
		internal static float time;
		internal static int frame;
		internal static string pendingLevel;
		internal static Dictionary<string, int> layers = new Dictionary<string, int>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<GameObject> clicks = new List<GameObject>();

		/// <summary>Texts the GUI labels drew in the last frame.</summary>
		public static readonly List<string> Labels = new List<string>();
		/// <summary>The last URL Application.OpenURL was asked to open.</summary>
		public static string OpenedURL;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>Registers the builder that makes the objects of a scene when it is loaded.</summary>
		public static void Scene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Takes an object and its children, also those added later, out of the scene, as a
		/// prefab asset: they never wake, are not found or tested by the physics.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefabRoot = true;
			return go;
		}

		/// <summary>Names a user layer for LayerMask.NameToLayer.</summary>
		public static void Layer(int index, string name) { layers[name] = index; }

		public static void Key(KeyCode key) { Input.keysDown.Add(key); }
		public static void Axis(string name, float value) { Input.axes[name] = value; }
		public static void Touch(TouchPhase phase, Vector2 deltaPosition) { Input.touches.Add(new Touch { phase = phase, deltaPosition = deltaPosition }); }
		public static void Click(GameObject go) { clicks.Add(go); }
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }
		public static void Type(string text) { GUI.typed += text; }

		/// <summary>Empties the scene and every engine state: a fresh start for a test.</summary>
		public static void Clear()
		{
			foreach (GameObject g in scene.ToArray())
				DestroyNow(g);
			scene.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			scenes.Clear();
			layers.Clear();
			Physics2D.touching.Clear();
			ClearInput();
			Input.axes.Clear();
			Labels.Clear();
			PlayerPrefs.DeleteAll();
			time = 0f;
			frame = 0;
			pendingLevel = null;
			OpenedURL = null;
			QuitRequested = false;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			Application.loadedLevelName = string.Empty;
		}

		/// <summary>Runs one frame of deltaTime seconds.</summary>
		public static void Frame(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime * Time.timeScale;
			time += Time.deltaTime;
			Wake(true);
			Physics2D.Step(Time.deltaTime);
			foreach (GameObject g in clicks)
				if (g && g.activeInHierarchy)
					g.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			Send("Update");
			RunDue();
			Send("LateUpdate");
			Labels.Clear();
			GUI.controlId = 0;
			foreach (MonoBehaviour b in Running())
				if (Runs(b))
				{
					GUILayout.y = 0f;
					Call(b, "OnGUI", null);
				}
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= time)
				{
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
			if (pendingLevel != null)
				Load();
			ClearInput();
		}

		static void ClearInput()
		{
			Input.keysDown.Clear();
			Input.touches.Clear();
			clicks.Clear();
			GUI.click = null;
			GUI.typed = string.Empty;
		}

		static IEnumerable<Component> Live()
		{
			foreach (GameObject g in scene.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (!c.destroyed)
							yield return c;
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in Live())
				if (c is MonoBehaviour && ((MonoBehaviour)c).started && ((MonoBehaviour)c).enabled)
					list.Add((MonoBehaviour)c);
			return list;
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Running())
				if (Runs(b))
					Call(b, message, null);
		}

		// Checked when a behaviour's turn comes, so one disabled, deactivated or destroyed earlier
		// in the same pass is skipped, as in Unity.
		static bool Runs(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		// Awake and OnEnable of what is new on active objects, then Start of what is enabled.
		static void Wake(bool start)
		{
			bool more = true;
			while (more)
			{
				more = false;
				foreach (Component c in Live())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.awake)
						continue;
					b.awake = more = true;
					Call(b, "Awake", null);
					Call(b, "OnEnable", null);
				}
				foreach (Component c in Live())
					if (!(c is MonoBehaviour) && !c.engineAwake)
					{
						c.engineAwake = true;
						c.EngineAwake();
					}
				if (!start)
					break;
				foreach (Component c in Live())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || !b.awake || b.started || !b.enabled)
						continue;
					b.started = more = true;
					Call(b, "Start", null);
				}
			}
		}

		static void Load()
		{
			string name = pendingLevel;
			pendingLevel = null;
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in scene.ToArray())
				DestroyNow(g);
			destroyQueue.Clear();
			Application.loadedLevelName = name;
			scenes[index].Value();
			Wake(false);
			foreach (Component c in Live())
				if (c is MonoBehaviour)
					Call(c, "OnLevelWasLoaded", index);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed || obj is Transform)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component component = obj as Component;
				if (component != null)
				{
					if (component is MonoBehaviour && ((MonoBehaviour)component).awake)
						Call(component, "OnDestroy", null);
					component.owner.components.Remove(component);
				}
				obj.destroyed = true;
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awake)
					Call(c, "OnDestroy", null);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.transform.SetParentLocal(null);
			go.destroyed = true;
			scene.Remove(go);
		}

		static void RunDue()
		{
			foreach (KeyValuePair<Coroutine, string> i in invokes.ToArray())
				if (!i.Key.owner)
					invokes.Remove(i);
				else if (i.Key.resumeTime <= time && i.Key.resumeFrame <= frame)
				{
					invokes.Remove(i);
					Call(i.Key.owner, i.Value, null);
				}
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if (c.resumeTime <= time && c.resumeFrame <= frame && !Step(c))
					coroutines.Remove(c);
		}

		// Runs a coroutine to its next yield; false once it has ended.
		internal static bool Step(Coroutine c)
		{
			if (!c.routine.MoveNext())
				return false;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = frame + 1;
			c.resumeTime = wait == null ? 0f : time + wait.seconds;
			return true;
		}

		// Calls the method of that name, any visibility, with zero or one parameter (the one that
		// fits the value best); false when the behaviour has none.
		internal static bool Call(Component target, string methodName, object value)
		{
			MethodInfo best = null;
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName || m.IsAbstract)
						continue;
					ParameterInfo[] p = m.GetParameters();
					bool fits = value == null ? p.Length == 0 : p.Length == 1 && p[0].ParameterType.IsInstanceOfType(value);
					if (p.Length <= 1 && (best == null || fits && !Fits(best, value)))
						best = m;
				}
			if (best == null)
				return false;
			ParameterInfo[] parameters = best.GetParameters();
			object[] args = parameters.Length == 0 ? null : new[] { value ?? (parameters[0].ParameterType.IsValueType ? Activator.CreateInstance(parameters[0].ParameterType) : null) };
			try
			{
				best.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		static bool Fits(MethodInfo m, object value)
		{
			ParameterInfo[] p = m.GetParameters();
			return value == null ? p.Length == 0 : p.Length == 1 && p[0].ParameterType.IsInstanceOfType(value);
		}
	}
}
