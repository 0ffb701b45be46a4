// Stand-in for the Unity engine's player loop: scenes registered by name and built in code, frames
// of a fixed step, the script messages (Awake, OnEnable, Start, Update, OnGUI, OnLevelWasLoaded),
// Invoke, coroutines, Destroy at the end of the frame and Application.LoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>Game seconds one frame lasts at a time scale of 1.</summary>
		public static float FrameStep = 0.05f;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneNames = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<Component> pending = new List<Component>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly List<Func<bool>> updaters = new List<Func<bool>>();
		static int deferred;
		static long sequence;
		static string sceneToLoad;
		static bool sceneLoaded;

		internal static double time;
		public static bool QuitRequested { get; private set; }
		public static int FrameCount { get; private set; }
		public static IEnumerable<GameObject> AllGameObjects { get { return objects.ToArray(); } }

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		/// <summary>Forgets every object, timer and coroutine, and starts the clock at 0 (for a fresh run).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear(); components.Clear(); pending.Clear(); invocations.Clear(); routines.Clear(); doomed.Clear(); updaters.Clear();
			deferred = 0; time = 0; FrameCount = 0; sceneToLoad = null; sceneLoaded = false; QuitRequested = false;
			Time.timeScale = 1f;
			Application.loadedLevelName = null;
			GUI.Reset();
			PlayerPrefs.Forget();
		}

		/// <summary>Loads a registered scene now; the first load is the program's start.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered."); return; }
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.keep) DestroyNow(go);
			Application.loadedLevelName = name;
			Defer();
			try { scenes[name](); }
			catch (Exception e) { LogException(e); }
			finally { Undefer(); }
			if (sceneLoaded)
			{
				int level = sceneNames.IndexOf(name);
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour b && !b.destroyed && b.awoken) Call(b, "OnLevelWasLoaded", level);
			}
			sceneLoaded = true;
		}

		internal static void RequestLoad(string name) { sceneToLoad = name; }

		internal static void Quit() { QuitRequested = true; }

		/// <summary>Runs frames for that much game time (time-scale aside), stopping early on quit.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameStep);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		/// <summary>Adds a job run every frame until it answers true (tweens use it).</summary>
		public static void OnEveryFrame(Func<bool> step) { updaters.Add(step); }

		public static void Frame()
		{
			FrameCount++;
			// deltaTime is a fixed step times timeScale in this stub, unlike Unity, where it
			// follows the real time the last frame took.
			Time.deltaTime = FrameStep * Time.timeScale;
			time += Time.deltaTime;
			RunStarts();
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "Update");
			RunInvocations();
			RunRoutines();
			foreach (Func<bool> step in updaters.ToArray())
			{
				bool done;
				try { done = step(); } catch (Exception e) { LogException(e); done = true; }
				if (done) updaters.Remove(step);
			}
			GUI.BeginFrame();
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "OnGUI");
			GUI.EndFrame();
			foreach (var d in doomed.ToArray())
				if (d.Value <= time) { doomed.Remove(d); DestroyNow(d.Key); }
			if (sceneToLoad != null)
			{
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene(name);
			}
		}

		/// <summary>Calls Start on each script that is due its first Update (the host does it before a click).</summary>
		public static void RunStarts()
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && b.awoken && !b.started && !b.destroyed && b.isActiveAndEnabled)
				{
					b.started = true;
					Call(b, "Start");
				}
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Defer() { deferred++; }

		internal static void Undefer()
		{
			if (--deferred > 0) return;
			Component[] waiting = pending.ToArray();
			pending.Clear();
			foreach (Component c in waiting)
				if (!c.destroyed && c.gameObject.activeInHierarchy) Awaken(c);
		}

		internal static void Added(Component c)
		{
			components.Add(c);
			if (deferred > 0) pending.Add(c);
			else if (c.gameObject.activeInHierarchy) Awaken(c);
		}

		static void Awaken(Component c)
		{
			if (c.awoken || !(c is Behaviour b)) return;
			c.awoken = true;
			Call(b, "Awake");
			if (b.enabledInternal && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (deferred > 0) return;
			foreach (Component c in Hierarchy(go))
			{
				if (!(c is Behaviour b) || b.destroyed) continue;
				if (nowActive)
				{
					if (!b.awoken) Awaken(b);
					else if (b.enabledInternal) Call(b, "OnEnable");
				}
				else if (b is MonoBehaviour m) StopCoroutines(m);
			}
		}

		static IEnumerable<Component> Hierarchy(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) yield return c;
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					foreach (Component c in Hierarchy(child.gameObject)) yield return c;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			doomed.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				// Only OnDestroy is sent here, whereas Unity first sends OnDisable to an enabled
				// behaviour whose object is active.
				if (c is Behaviour b && b.awoken && !b.gameObject.destroyed) Call(b, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				invocations.RemoveAll(i => i.target == c);
				routines.RemoveAll(r => r.owner == c);
			}
			else obj.destroyed = true;
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			invocations.Add(new Invocation { target = target, method = method, due = time + delay, order = sequence++ });
		}

		static void RunInvocations()
		{
			while (true)
			{
				Invocation next = invocations.Where(i => i.due <= time).OrderBy(i => i.due).ThenBy(i => i.order).FirstOrDefault();
				if (next == null) return;
				invocations.Remove(next);
				if (!next.target.destroyed) Call(next.target, next.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
			return new Coroutine { routine = routine };
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner).ToArray()) { r.done = true; routines.Remove(r); }
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.done || r.steppedFrame == FrameCount) continue;
				if (r.owner.destroyed) { r.done = true; routines.Remove(r); continue; }
				if (r.resumeAt > time) continue;
				if (r.waitFor != null && !r.waitFor.done) continue;
				if (r.www != null && !r.www.isDone) continue;
				Step(r);
			}
		}

		static void Step(Routine r)
		{
			r.steppedFrame = FrameCount;
			r.waitFor = null; r.www = null; r.resumeAt = 0;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more) { r.done = true; routines.Remove(r); return; }
			object current = r.body.Current;
			if (current is WaitForSeconds w) r.resumeAt = time + w.seconds;
			else if (current is WWW www) r.www = www;
			else if (current is Coroutine co) r.waitFor = co.routine;
			else if (current is IEnumerator nested) r.waitFor = StartCoroutine(r.owner, nested)?.routine;
		}

		internal static void Call(Behaviour target, string method, params object[] args)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != method) continue;
					int n = m.GetParameters().Length;
					if (n != 0 && n != args.Length) continue;
					try { m.Invoke(target, n == 0 ? null : args); }
					catch (TargetInvocationException e) { LogException(e.InnerException); }
					return;
				}
			}
		}

		internal static void LogException(Exception e)
		{
			string[] stack = (e.StackTrace ?? string.Empty).Split('\n');
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", stack.Take(4)));
		}

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public long order;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public Routine waitFor;
			public WWW www;
			public bool done;
			public int steppedFrame = -1;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal PlayerLoop.Routine routine;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
