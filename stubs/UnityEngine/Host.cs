// Engine stand-in only (not a Unity type): the host's side of the engine - scene builders, prefabs, the frame loop,
// input, and the life cycle of the scripts (Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		internal static int deferDepth;
		internal static string pendingScene, activeScene = "";
		static string dataPath, prefsPath;

		// exceptions thrown by engine-called script code (messages, coroutines): logged and kept here, play goes on as in Unity
		public static readonly List<Exception> Exceptions = new List<Exception>();

		// Application.dataPath: UNITY_DATA_PATH, else <repo>/src (the folder with Game.slnx above the working or base directory)
		public static string DataPath
		{
			get => dataPath ??= Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.Combine(Repo(Directory.GetCurrentDirectory()) ?? Repo(AppContext.BaseDirectory)
				?? throw new DirectoryNotFoundException("no Game.slnx above the working directory; set UNITY_DATA_PATH"), "src");
			set => dataPath = value;
		}
		static string Repo(string dir)
		{
			for (var d = new DirectoryInfo(dir); d != null; d = d.Parent) if (File.Exists(Path.Combine(d.FullName, "Game.slnx"))) return d.FullName;
			return null;
		}
		// PlayerPrefs file: UNITY_PLAYERPREFS, else ~/.unity-standin/playerprefs.txt
		public static string PrefsPath
		{
			get => prefsPath ??= Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-standin", "playerprefs.txt");
			set { prefsPath = value; PlayerPrefs.Reload(); }
		}

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		// for Resources.Load(path); the prefab becomes an asset (see Prefab)
		public static void RegisterPrefab(string path, Object prefab)
		{
			GameObject g = prefab as GameObject ?? (prefab as Component)?.gameObject;
			if (g != null) g.transform.root.gameObjectField.isAsset = true;
			prefabs[path] = prefab;
		}

		// a new GameObject that is a prefab asset: it and what is parented under it stay outside the scene
		// (no messages, not found, kept across loads); Instantiate makes live copies
		public static GameObject Prefab(string name) => new GameObject(name) { isAsset = true };

		public static void LoadScene(string name)
		{
			SceneManagement.SceneManager.LoadScene(name);
			EndOfFrame();
		}

		public static void Step(float dt = 1f / 30f)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.live && !b.started && !b.destroyed)
				{
					b.started = true;
					if (Call(b, b.messages.start) is System.Collections.IEnumerator routine && b.live) b.StartCoroutine(routine);
				}
			}
			int n = behaviours.Count;
			for (int i = 0; i < n; i++) Run(behaviours[i], behaviours[i].update);
			for (int i = 0; i < coroutines.Count; i++) if (!coroutines[i].done && coroutines[i].Ready(false)) coroutines[i].Advance();
			for (int i = 0; i < n; i++) Run(behaviours[i], behaviours[i].lateUpdate);
			for (int i = 0; i < coroutines.Count; i++) if (!coroutines[i].done && coroutines[i].Ready(true)) coroutines[i].Advance();
			EndOfFrame();
			Input.EndFrame();
		}

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-5f; t += dt) Step(dt);
		}

		public static void MouseDown(Vector3 screenPos) { Input.mouse = screenPos; Input.held = Input.down = true; }
		public static void MouseMove(Vector3 screenPos) => Input.mouse = screenPos;
		public static void MouseUp(Vector3 screenPos) { Input.mouse = screenPos; Input.held = false; Input.up = true; }
		public static void KeyUp(KeyCode key) => Input.keysUp.Add(key);
		// OnApplicationPause(paused) to every live script, as when the app goes to the background and back
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.awoken && !b.destroyed && b.gameObjectField.activeInHierarchy) Call(b, Messages.Find(b.GetType(), "OnApplicationPause", 1), paused);
		}

		// destroys every object (no messages) but the registered prefabs; resets time, input, scene and pending work
		public static void Reset()
		{
			foreach (GameObject g in objects)
				if (!g.InAsset) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.RemoveAll(g => g.destroyed);
			behaviours.Clear(); coroutines.Clear(); pendingDestroy.Clear(); deferred.Clear();
			deferDepth = 0; pendingScene = null; activeScene = ""; Exceptions.Clear();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0; Time.timeScale = 1; Time.frameCount = 0;
			Input.held = false; Input.mouse = Vector3.zero; Input.EndFrame();
		}

		// every live scene object, active or not
		public static IEnumerable<GameObject> AllObjects
		{
			get { foreach (GameObject g in objects.ToArray()) if (!g.destroyed && !g.InAsset) yield return g; }
		}

		// ---- life cycle ----

		internal static void Attach(GameObject g, Component c, bool fill)
		{
			c.gameObjectField = g;
			g.components.Add(c);
			if (fill) Serialized.Fill(c);
			if (!(c is MonoBehaviour b)) return;
			b.messages = Messages.For(b.GetType());
			b.update = Bind(b, b.messages.update);
			b.lateUpdate = Bind(b, b.messages.lateUpdate);
			behaviours.Add(b);
			if (deferDepth > 0) { b.deferred = true; deferred.Add(b); }
			else Sync(b);
		}

		static Action Bind(MonoBehaviour b, MethodInfo m) =>
			m == null ? null : m.ReturnType == typeof(void) ? (Action)m.CreateDelegate(typeof(Action), b) : () => m.Invoke(b, null);

		// the end of a scene builder or of Instantiate: Awake/OnEnable for what was made meanwhile, in creation order
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			MonoBehaviour[] list = deferred.ToArray();
			deferred.Clear();
			foreach (MonoBehaviour b in list) { b.deferred = false; Sync(b); }
		}

		// brings a script in line with its object's state: Awake on first activity, OnEnable/OnDisable on changes
		internal static void Sync(MonoBehaviour b)
		{
			if (b.destroyed || b.deferred || b.gameObjectField.InAsset) return;
			bool active = b.gameObjectField.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Call(b, b.messages.awake);
				active = b.gameObjectField.activeInHierarchy;
			}
			bool want = active && b.awoken && b.enabled && !b.destroyed;
			if (want && !b.live) { b.live = true; Call(b, b.messages.onEnable); }
			else if (!want && b.live) { b.live = false; Call(b, b.messages.onDisable); }
			if (!active) b.StopAllCoroutines();
		}

		internal static void SyncTree(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour b) Sync(b);
			foreach (Transform t in g.transform.children.ToArray()) if (t.gameObjectField.activeSelfField) SyncTree(t.gameObjectField);
		}

		static void Run(MonoBehaviour b, Action a)
		{
			if (a == null || !b.live || !b.started) return;
			try { a(); }
			catch (Exception e) { Report(e); }
		}

		internal static object Call(MonoBehaviour b, MethodInfo m, params object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e);
		}

		// BroadcastMessage: false when no script had the method
		internal static bool Send(GameObject g, string method)
		{
			bool any = false;
			if (!g.activeInHierarchy) return false;
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour b)) continue;
				MethodInfo m = Messages.Find(b.GetType(), method, 0);
				if (m == null) continue;
				any = true;
				Call(b, m);
			}
			foreach (Transform t in g.transform.children.ToArray()) any |= Send(t.gameObjectField, method);
			return any;
		}

		// pending Destroy calls that are due, then a pending scene load
		static void EndOfFrame()
		{
			for (bool again = true; again;)
			{
				again = false;
				var due = pendingDestroy.FindAll(p => p.at <= Time.time);
				if (due.Count == 0) break;
				pendingDestroy.RemoveAll(p => p.at <= Time.time);
				foreach (var p in due) { DestroyNow(p.obj); again = true; }
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.transform.parentField is null && !g.keepOnLoad && !g.isAsset) Kill(g);
				Compact();
				activeScene = name;
				deferDepth++;
				try { scenes[name](); }
				finally { EndDefer(); }
			}
			Compact();
		}

		static void Compact()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g) Kill(g);
			else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour b) { if (b.live) { b.live = false; Call(b, b.messages.onDisable); } b.StopAllCoroutines(); if (b.awoken) Call(b, b.messages.onDestroy); }
				c.gameObjectField.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		// a hierarchy: OnDisable for all its live scripts, then OnDestroy for the awoken ones, then detached and dead
		static void Kill(GameObject root)
		{
			var all = new List<GameObject>();
			void Collect(Transform t) { all.Add(t.gameObjectField); foreach (Transform c in t.children) Collect(c); }
			Collect(root.transform);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour b) { if (b.live) { b.live = false; Call(b, b.messages.onDisable); } b.StopAllCoroutines(); }
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
				{
					if (c is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, b.messages.onDestroy);
					c.destroyed = true;
				}
			foreach (GameObject g in all) g.destroyed = true;
			root.transform.parentField?.children.Remove(root.transform);
		}
	}
}
