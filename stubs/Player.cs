// Stand-in for the Unity player's frame loop (not an engine API): runs a scene file frame by frame,
// dispatches the engine's messages, coroutines and invokes, and prints the trace. The host calls Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
	public static class Player
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<UnityEngine.Object> doomed = new List<UnityEngine.Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static int frame, endFrame;
		internal static string folder = ".", pendingLoad, levelName = "";
		internal static readonly List<string> levels = new List<string>();
		internal static bool quit;
		static string lastGui;
		internal static readonly List<string> gui = new List<string>();

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, rate;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public Coroutine handle = new Coroutine();
			public object wait;
			public float until;
			public int yieldFrame;
		}

		// Runs the scene file and prints the trace on standard output; screen is the GUI design size.
		public static void Run(string sceneFile, int screenWidth, int screenHeight)
		{
			Screen.w = screenWidth;
			Screen.h = screenHeight;
			folder = Path.GetDirectoryName(Path.GetFullPath(sceneFile));
			SceneFile.Load(Path.GetFullPath(sceneFile));
			while (!quit && frame < endFrame) Frame();
			Console.Out.Flush();
		}

		public static void Trace(string line) { Console.WriteLine(frame + " " + line); }

		static void Frame()
		{
			frame++;
			Time.Advance();
			Input.BeginFrame();
			SceneFile.ApplyInput(frame);
			foreach (GameObject o in Live()) if (!o.awoken && o.activeInHierarchy) Awake(o);
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started) { b.started = true; Send(b, "Start", null); }
			if (Time.timeScale > 0)
			{
				Broadcast("FixedUpdate");
				Physics.Step();
			}
			Broadcast("Update");
			RunInvokes();
			RunRoutines();
			Broadcast("LateUpdate");
			GUI.BeginFrame();
			Broadcast("OnGUI");
			GUI.EndFrame();
			string line = string.Join(" | ", gui);
			if (line != (lastGui ?? "")) Trace("[gui] " + line);
			lastGui = line;
			EndFrame();
		}

		static List<GameObject> Live() { return objects.Where(o => !o.destroyed).ToList(); }

		static List<MonoBehaviour> Behaviours()
		{
			return Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled && !b.destroyed).ToList();
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && b.started && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					if (message == "OnGUI") GUI.BeginBehaviour(b);
					Send(b, message, null);
				}
		}

		internal static void Awake(GameObject o)
		{
			o.awoken = true;
			// compiled UnityScript keeps the code outside functions in Main(), which the engine runs on load
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) { Send(b, "Main", null); Send(b, "Awake", null); }
		}

		// An object that becomes active in the hierarchy wakes at once; one that goes inactive loses its coroutines.
		internal static void ActiveChanged(GameObject o)
		{
			foreach (GameObject g in Subtree(o))
			{
				if (g.activeInHierarchy && !g.awoken && frame > 0) Awake(g);
				if (!g.activeInHierarchy) routines.RemoveAll(r => r.owner.gameObject == g);
			}
		}

		static IEnumerable<GameObject> Subtree(GameObject o)
		{
			yield return o;
			foreach (Transform c in o.transform.children.ToList())
				foreach (GameObject g in Subtree(c.gameObject)) yield return g;
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// The method of that name, of any access, declared on the type or a base type; -1 takes any arity.
		internal static MethodInfo FindMethod(Type type, string name, int arity)
		{
			var key = (type, name, arity);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && (arity < 0 || m.GetParameters().Length == arity));
			return methods[key] = found;
		}

		// Calls the message on the behaviour, if it has it; one returning IEnumerator runs as a coroutine.
		internal static bool Send(MonoBehaviour b, string message, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), message, -1);
			if (m == null) return false;
			Run(b, m, m.GetParameters().Length == 0 ? null : new[] { arg });
			return true;
		}

		// Calls the method; one returning IEnumerator runs on as a coroutine.
		internal static void Run(MonoBehaviour b, MethodInfo m, object[] args)
		{
			if (Call(b, m, args) is IEnumerator e) StartCoroutine(b, e, null);
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Exception(e.InnerException); }
			return null;
		}

		internal static void Exception(Exception e)
		{
			// the first frame in the game's own code: neither the stand-in's nor the runtime's
			string runtime = Path.GetDirectoryName(typeof(object).Assembly.Location);
			var site = new System.Diagnostics.StackTrace(e).GetFrames().Select(f => f.GetMethod())
				.FirstOrDefault(m => m?.DeclaringType != null && m.DeclaringType.Assembly != typeof(Player).Assembly &&
					Path.GetDirectoryName(m.DeclaringType.Assembly.Location) != runtime);
			Trace("[exception] " + e.GetType().Name + ": " + e.Message +
				(site != null ? " (at " + site.DeclaringType?.Name + "." + site.Name + ")" : ""));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e, string name)
		{
			var r = new Routine { owner = owner, name = name };
			r.stack.Push(e);
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && (name == null || r.name == name)).ToList())
			{
				r.handle.done = true;
				routines.Remove(r);
			}
		}

		// Runs the coroutine up to its next yield, into nested ones, and notes what it waits for.
		static void Step(Routine r)
		{
			while (true)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Exception(e); more = false; r.stack.Clear(); }
				if (!more)
				{
					if (r.stack.Count > 0) r.stack.Pop();
					if (r.stack.Count == 0) { r.handle.done = true; routines.Remove(r); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.wait = y;
				r.yieldFrame = frame;
				if (y is WaitForSeconds w) r.until = Time.time + w.seconds;
				return;
			}
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToList())
			{
				if (r.handle.done || !routines.Contains(r) || r.yieldFrame >= frame) continue;
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (r.wait is WaitForSeconds && Time.time < r.until - 1e-5f) continue;
				if (r.wait is Coroutine c && !c.done) continue;
				Step(r);
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (!invokes.Contains(i) || !i.owner) { invokes.Remove(i); continue; }
				if (!i.owner.gameObject.activeInHierarchy || Time.time < i.at - 1e-5f) continue;
				i.at += i.rate;
				MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
				if (m != null) Call(i.owner, m, null);
			}
		}

		static void EndFrame()
		{
			foreach (UnityEngine.Object o in doomed.ToList())
			{
				if (o is GameObject g) foreach (GameObject d in Subtree(g).ToList()) Drop(d);
				else if (o is Component c && !c.destroyed)
				{
					c.destroyed = true;
					c.go.components.Remove(c);
				}
			}
			doomed.Clear();
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				foreach (GameObject o in Live().Where(o => !o.transform.root.gameObject.keep)) Drop(o);
				string file = Path.Combine(folder, name + ".scene");
				if (!File.Exists(file))
				{
					Trace("[load] " + name + " (no scene)");
					quit = true;
					return;
				}
				Trace("[load] " + name);
				SceneFile.Load(file);
			}
		}

		static void Drop(GameObject o)
		{
			if (o.destroyed) return;
			o.destroyed = true;
			foreach (Component c in o.components) c.destroyed = true;
			routines.RemoveAll(r => r.owner.gameObject == o);
			invokes.RemoveAll(i => i.owner.gameObject == o);
			objects.Remove(o);
			if (o.transform.parent != null && !o.transform.parent.gameObject.destroyed) o.transform.SetParent(null);
		}
	}
}

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }
		/// <summary>
		/// The value set is ignored, where Unity takes it as the fixed physics step.
		/// </summary>
		public static float fixedDeltaTime { set { } }
		internal static void Advance()
		{
			// Each frame lasts a fixed 0.02 s times timeScale, unlike Unity, where deltaTime is
			// the measured frame time.
			deltaTime = 0.02f * scale;
			time += deltaTime;
			// Real time also moves a fixed 0.02 s per frame, not by the clock as in Unity.
			realtimeSinceStartup += 0.02f;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { StandIn.Player.Trace("[log] " + (message ?? "Null")); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color { set { } }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return StandIn.Player.levelName; } }
		public static int loadedLevel { get { return StandIn.Player.levels.IndexOf(StandIn.Player.levelName); } }
		public static void LoadLevel(string name) { StandIn.Player.pendingLoad = name; }
		public static void LoadLevel(int index)
		{
			var levels = StandIn.Player.levels;
			StandIn.Player.pendingLoad = index >= 0 && index < levels.Count ? levels[index] : index.ToString();
		}
		public static void Quit() { StandIn.Player.Trace("[quit]"); StandIn.Player.quit = true; }
		/// <summary>
		/// Only traced; Unity opens the address in the browser.
		/// </summary>
		public static void OpenURL(string url) { StandIn.Player.Trace("[url] " + url); }
	}

	// Kept in playerprefs.txt in the working directory, or the file that PLAYERPREFS names.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File))
					{
						int eq = line.IndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
				return values;
			}
		}
		static void Set(string key, string value)
		{
			Values[key] = value;
			// Each set rewrites the whole file at once, whereas Unity keeps changes in memory
			// until PlayerPrefs.Save or quitting.
			System.IO.File.WriteAllLines(File, Values.Select(kv => kv.Key + "=" + kv.Value));
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		}
		public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }
	}
}
