// Stand-in for the engine (UnityEngine): the host's part. It loads a level and runs the frame loop:
// time advances, then Start, Update and OnGUI of the enabled behaviours on active objects, then the
// invokes and coroutines that are due, by game time, and the work posted to the main thread.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		class Timed
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due;
			public float rate;
		}

		static List<Timed> timed = new List<Timed>();

		// The main thread's context, as the engine gives one: work posted to it runs in a frame.
		class MainThread : SynchronizationContext
		{
			internal ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
			public override void Post(SendOrPostCallback work, object state) { posted.Enqueue(() => work(state)); }
		}

		static MainThread mainThread = new MainThread();

		public static void LoadLevel(int index, string name)
		{
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Time.levelStart = Time.time;
			GameObject.all.Clear();
			timed.Clear();
			mainThread = new MainThread();
			SynchronizationContext.SetSynchronizationContext(mainThread);
		}

		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			for (int frames = (int)Math.Round(seconds / deltaTime); frames > 0; frames--) Frame(deltaTime);
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Behaviour[] live = GameObject.all.ToArray().SelectMany(g => g.components.OfType<Behaviour>()).ToArray();
			foreach (Behaviour b in live)
			{
				if (Runs(b) && !b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (Behaviour b in live) if (Runs(b)) b.Call("Update");
			foreach (Behaviour b in live)
			{
				GUIUtility.angle = 0;
				if (Runs(b)) b.Call("OnGUI");
			}
			foreach (Timed t in timed.OrderBy(t => t.due).ToArray())
			{
				if (t.due > Time.time || !timed.Contains(t)) continue;
				if (t.rate < 0 || !t.owner) timed.Remove(t);
				else t.due += t.rate;
				if (!t.owner) continue;
				if (t.routine == null) t.owner.Call(t.method);
				else if (t.owner.gameObject.activeInHierarchy) Resume(t.owner, t.routine);
			}
			for (Action work; mainThread.posted.TryDequeue(out work);) work();
		}

		static bool Runs(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Schedule(MonoBehaviour owner, string method, IEnumerator routine, float delay, float rate)
		{
			timed.Add(new Timed { owner = owner, method = method, routine = routine, due = Time.time + delay, rate = rate });
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			timed.RemoveAll(t => t.owner == owner && t.method == method);
		}

		// Runs a coroutine to its next yield; it comes back after its WaitForSeconds, or next frame.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Debug.Log(e);
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			Schedule(owner, null, routine, wait != null ? wait.seconds : 0, -1);
		}
	}

	public static class Time
	{
		internal static float levelStart;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 600;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { int value; ints.TryGetValue(key, out value); return value; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public class Texture : Object { }

	public static class GUI
	{
		public static Texture drawnTexture { get; private set; }
		public static Rect drawnRect { get; private set; }
		public static float drawnAngle { get; private set; }

		public static void DrawTexture(Rect position, Texture image)
		{
			drawnTexture = image;
			drawnRect = position;
			drawnAngle = GUIUtility.angle;
		}
	}

	public static class GUIUtility
	{
		internal static float angle;
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUIUtility.angle += angle; }
	}
}
