// Stand-in for the engine (UnityEngine): the components that the scripts use. They keep their state
// (clip playing, parameters, sound playing or paused) and render nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component { public bool enabled = true; }

	public class BoxCollider : Collider { }

	public class Rigidbody : Component { public bool isKinematic; }

	public class Material : Object { public Vector2 mainTextureOffset; }

	public class Renderer : Component { public Material material; }

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		Vector3[] kept;
		public Rendering.IndexFormat indexFormat = Rendering.IndexFormat.UInt16;

		// As in the engine, 16-bit indices refuse more than 65535 vertices: the error is logged and
		// the mesh keeps what it had.
		public Vector3[] vertices
		{
			get { return kept; }
			set
			{
				if (indexFormat == Rendering.IndexFormat.UInt16 && value.Length > 65535) Debug.Log("Mesh.vertices is too large for 16-bit indices.");
				else kept = value;
			}
		}
		public int[] triangles;
		public Vector2[] uv;
	}

	public class MeshFilter : Component { public Mesh mesh; }

	public class Terrain : Component { public TerrainData terrainData; }

	public class TerrainData : Object
	{
		float[,] heights = new float[0, 0];
		public Vector3 size;

		public int heightmapResolution
		{
			get { return heights.GetLength(0); }
			// Any value is taken as the grid size here, unlike Unity, which clamps it to 33..4097
			// and rounds it to a power of two plus one.
			set { heights = new float[value, value]; }
		}

		// Heights are 0..1 of size.y, indexed [y, x] as the engine keeps them.
		public void SetHeights(int xBase, int yBase, float[,] values)
		{
			for (int y = 0; y < values.GetLength(0); y++)
				for (int x = 0; x < values.GetLength(1); x++) heights[yBase + y, xBase + x] = values[y, x];
		}

		public float GetHeight(int x, int y) { return heights[y, x] * size.y; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get { return GameObject.all.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}

		// A plain perspective projection onto Screen's size; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformDirection(position - transform.position);
			float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2f + p.x / p.z * focal, Screen.height / 2f + p.y / p.z * focal, p.z);
		}
	}

	public enum WrapMode { Default = 0, Once = 1 }

	public class AnimationClip : Object { public float length; }

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationClip clip;
		public WrapMode wrapMode;

		/// <summary>
		/// A name never added throws KeyNotFoundException here, while Unity gives null.
		/// </summary>
		public AnimationState this[string name] { get { return states[name]; } }
		/// <summary>
		/// A played state stays playing until Stop, even a WrapMode.Once clip past its length,
		/// unlike Unity, where it stops at its end.
		/// </summary>
		public bool isPlaying { get { return playing != null; } }

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }
		public void Play() { playing = clip.name; }
		public void Play(string animation) { playing = animation; }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public float GetFloat(string name) { float value; floats.TryGetValue(name, out value); return value; }
		public bool GetBool(string name) { bool value; bools.TryGetValue(name, out value); return value; }
	}

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }

		/// <summary>
		/// isPlaying stays true until Pause or Stop, however long the clip is; in Unity it turns
		/// false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	// Goes straight toward its destination at a fixed speed; its velocity is zero once within
	// stoppingDistance, and Stop() halts it until the next SetDestination.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public Vector3 velocity { get; private set; }
		Vector3 destination;
		bool moving;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			moving = true;
			return true;
		}

		public void Stop()
		{
			moving = false;
			velocity = Vector3.zero;
		}

		void Update()
		{
			if (!moving) return;
			Vector3 way = destination - transform.position;
			if (way.magnitude <= stoppingDistance)
			{
				velocity = Vector3.zero;
				return;
			}
			velocity = way.normalized * speed;
			transform.position = way.magnitude <= speed * Time.deltaTime ? destination : transform.position + velocity * Time.deltaTime;
		}
	}
}

namespace UnityEngine.Rendering
{
	public enum IndexFormat { UInt16, UInt32 }
}
