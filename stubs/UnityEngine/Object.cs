// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour) with Unity's null semantics, deferred Destroy, SendMessage and Instantiate's clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string _name = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		internal virtual bool IsDestroyed { get { return destroyed; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsDestroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null)
				return Cloner.CopyAsset(original);
			Dictionary<Object, Object> map = Cloner.Clone(source);
			GameObject root = (GameObject)map[source];
			root.name = source.name + "(Clone)";
			return map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is Component ? ((Component)clone).transform : clone is GameObject ? ((GameObject)clone).transform : null;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
				Player.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Player.time + t));
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefabRoot;
		bool _active = true;
		Transform _transform;

		public int layer;
		/// <summary>
		/// Any string is accepted, and CompareTag below just compares strings; Unity throws when a
		/// tag not defined in the project is assigned, and logs an error when CompareTag is given
		/// one.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			Player.scene.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return _active; } }
		internal bool activeInHierarchy
		{
			get { return _active && !prefabRoot && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}
		// As in Unity, a particle system plays again each time its object is activated.
		public void SetActive(bool value)
		{
			if (value && !_active)
				foreach (Component c in components)
					if (c is ParticleSystem)
						((ParticleSystem)c).Play();
			_active = value;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type required in r.types)
					if (required != null && GetComponent(required) == null)
						AddComponent(required);
			Component c = (Component)Activator.CreateInstance(type, true);
			Cloner.FillDefaults(c, type, 0);
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					received |= Player.Call(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>
		/// Matches the whole name only; Unity's Find also reads a name containing '/' as a path
		/// down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Player.scene)
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}

		/// <summary>
		/// An undefined tag just finds nothing here, unlike Unity, which throws for a tag not
		/// defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Player.scene)
				if (g.tag == tag && g.activeInHierarchy)
					return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool engineAwake;

		internal override bool IsDestroyed { get { return destroyed || owner == null || owner.destroyed; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string tag) { return owner.tag == tag; }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }

		/// <summary>
		/// Searches this object, then each child's subtree in order, whether or not the objects are
		/// active; Unity by default returns a component only from an active GameObject.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in transform.children)
			{
				found = child.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return null;
		}

		public void SendMessage(string methodName) { owner.SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, null, options); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// Built-in components that act on waking (a particle system plays) override this.
		internal virtual void EngineAwake() { }
	}

	public class Behaviour : Component
	{
		[SerializeField]
		bool _enabled = true;

		/// <summary>
		/// Only the flag changes; in Unity, switching a MonoBehaviour on or off also calls its
		/// OnEnable or OnDisable.
		/// </summary>
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resumeFrame;
		internal float resumeTime;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void Invoke(string methodName, float time)
		{
			Player.invokes.Add(new KeyValuePair<Coroutine, string>(new Coroutine { owner = this, resumeTime = Player.time + time, resumeFrame = Player.frame + 1 }, methodName));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (Player.Step(c))
				Player.coroutines.Add(c);
			return c;
		}
	}

	// Instantiate's clone: the hierarchy, new component instances, Unity's serialised fields copied.
	static class Cloner
	{
		internal static Dictionary<Object, Object> Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(source, null, map);
			root.transform.localPosition = source.transform.position;
			root.transform.localRotation = source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			return map;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.layer = source.layer;
			clone.tag = source.tag;
			clone.SetActive(source.activeSelf);
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			if (parent != null)
				clone.transform.SetParentLocal(parent);
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					clone.Attach(copy);
					map[c] = copy;
				}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		internal static Object CopyAsset(Object original)
		{
			Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, copy, original.GetType(), new Dictionary<Object, Object>());
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
						yield return f;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(type))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static bool IsSerializableClass(Type type)
		{
			return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type);
		}

		// As Unity's serializer does for a new component: a null string becomes empty, a null array
		// or list empty, a null serializable class a new instance (seven levels deep at most).
		internal static void FillDefaults(object obj, Type type, int depth)
		{
			foreach (FieldInfo f in SerializedFields(type))
			{
				Type ft = f.FieldType;
				object value = f.GetValue(obj);
				if (value == null)
				{
					if (ft == typeof(string))
						value = string.Empty;
					else if (ft.IsArray)
						value = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						value = Activator.CreateInstance(ft);
					else if (IsSerializableClass(ft) && depth < 7)
						value = Activator.CreateInstance(ft, true);
					f.SetValue(obj, value);
				}
				if (value != null && IsSerializableClass(value.GetType()) && depth < 7)
					FillDefaults(value, value.GetType(), depth + 1);
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
				return null;
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(CopyValue(source.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (IsSerializableClass(type))
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, type, map);
				return copy;
			}
			// Any other value is passed on as is, so an instance of a type Unity does not
			// serialise, such as a Dictionary or a class without [Serializable], ends up shared by
			// original and clone; Unity would leave the clone's field as its constructor set it.
			return value;
		}
	}
}
