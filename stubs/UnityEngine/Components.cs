// Stand-in for the Unity engine: the built-in components and assets the scripts use, holding the
// state that scripts and host read and set (no renderer, audio or animation engine here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public int renderQueue = 2000;
		public Vector2 mainTextureOffset;

		public Material() { }
		internal Material(Material source)
		{
			color = source.color;
			renderQueue = source.renderQueue;
			mainTextureOffset = source.mainTextureOffset;
			name = source.name;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField]
		Material[] _materials = { new Material() };
		[NonSerialized]
		bool _instanced;

		public Material sharedMaterial { get { return _materials[0]; } set { _materials[0] = value; } }

		// The first read makes this renderer's own copies of its materials.
		public Material[] materials
		{
			get
			{
				if (!_instanced)
				{
					for (int i = 0; i < _materials.Length; i++)
						_materials[i] = new Material(_materials[i]);
					_instanced = true;
				}
				return (Material[])_materials.Clone();
			}
		}

		public Material material
		{
			get { return materials[0]; }
			set { _materials[0] = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		int[] _triangles = new int[0];

		public int[] triangles { get { return (int[])_triangles.Clone(); } set { _triangles = (int[])value.Clone(); } }
		/// <summary>
		/// subMeshCount is always 1 and the submesh argument is ignored in this stub, unlike Unity,
		/// where a mesh can hold several submeshes.
		/// </summary>
		public int subMeshCount { get { return 1; } }
		public int[] GetTriangles(int submesh) { return triangles; }
		public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }

		// Each vertex gets the normalised sum of the normals of the triangles it belongs to.
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < _triangles.Length; i += 3)
			{
				Vector3 a = vertices[_triangles[i]], b = vertices[_triangles[i + 1]], c = vertices[_triangles[i + 2]];
				Vector3 u = b - a, v = c - a;
				Vector3 face = new Vector3(u.y * v.z - u.z * v.y, u.z * v.x - u.x * v.z, u.x * v.y - u.y * v.x);
				n[_triangles[i]] += face;
				n[_triangles[i + 1]] += face;
				n[_triangles[i + 2]] += face;
			}
			for (int i = 0; i < n.Length; i++)
				n[i] = n[i].normalized;
			normals = n;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		[NonSerialized]
		bool _playing;

		/// <summary>
		/// isPlaying stays true after Play with a clip until Stop, unlike Unity, where it turns
		/// false when a clip that does not loop ends.
		/// </summary>
		public bool isPlaying { get { return _playing; } }
		public void Play() { _playing = clip != null; }
		public void Stop() { _playing = false; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		// A fixed string hash (FNV-1a), the same in every run.
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name)
				hash = (hash ^ c) * 16777619;
			return (int)hash;
		}

		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		/// <summary>
		/// Play does nothing in this stub, unlike Unity, where it starts the named state.
		/// </summary>
		public void Play(string stateName) { }
		public void Play(int stateNameHash) { }
	}

	public class Animation : Behaviour
	{
		[NonSerialized]
		string _playing;

		public void Play(string animation) { _playing = animation; }
		public bool IsPlaying(string name) { return _playing == name; }
	}

	public class ParticleSystem : Component
	{
		[NonSerialized]
		float _startTime = float.NegativeInfinity;

		internal float duration { get { return 5f; } }

		internal override void EngineAwake() { Play(); }
		public void Play() { _startTime = Player.time; }
		/// <summary>
		/// Counts as alive for a fixed 5 s after Play whatever the particles, unlike Unity, which
		/// checks for live particles.
		/// </summary>
		public bool IsAlive() { return Player.time - _startTime < duration; }
	}

	public class Light : Behaviour
	{
		public float range = 10f;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Player.scene)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null && g.GetComponent<Camera>().enabled)
						return g.GetComponent<Camera>();
				return null;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(d.x / (2f * orthographicSize * aspect) + 0.5f, d.y / (2f * orthographicSize) + 0.5f, d.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 d = new Vector3((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
			return transform.position + transform.rotation * d;
		}
	}
}
