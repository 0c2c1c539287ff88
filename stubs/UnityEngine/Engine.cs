// Part of the stand-in for the Unity engine: the player loop and the host API the Player and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly string[] SceneNames = { "SetCamera", "PreScene", "StartScreen", "Game" };
		/// Set by the Player: creates the named scene's objects.
		public static Action<string> BuildScene;
		/// Set by the Player: Resources.Load asks it first.
		public static Func<string, Object> LoadPrefab;
		/// While true, new GameObjects are assets (prefabs): not in the scene, never updated.
		public static bool BuildingAssets;
		/// Real seconds per frame.
		public static float FrameTime = 1f / 30f;
		public static bool QuitRequested;
		public static int LoadedLevel;
		/// Exceptions thrown by the scripts' messages and coroutines (also written to stderr), as Unity logs and goes on.
		public static readonly List<Exception> Errors = new List<Exception>();

		internal static int suspend, frame, pendingLevel = -1;
		internal static double realTime;
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<GameObject> world = new List<GameObject>();
		static bool levelLoadedBefore;
		static string prefsFile;

		public static IEnumerable<GameObject> Objects
		{
			get { for (int i = 0; i < world.Count; i++) if (!world[i].destroyed) yield return world[i]; }
		}
		public static IEnumerable<GameObject> Roots
		{
			get { foreach (GameObject g in Objects) if (g.transform.parentRaw == null) yield return g; }
		}
		public static string PrefsFile
		{
			get { return prefsFile ?? (prefsFile = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"); }
			set { prefsFile = value; PlayerPrefs.Load(value); }
		}

		internal static void Register(GameObject g) { world.Add(g); }

		/// Resets the world and loads scene 0 at once.
		public static void Start()
		{
			foreach (GameObject g in world) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			world.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			pendingLevel = -1;
			suspend = frame = 0;
			realTime = Time.now = Time.fixedNow = 0;
			Time.dt = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Screen.SetResolution(1140, 720, false);
			Input.Reset();
			QuitRequested = false;
			levelLoadedBefore = false;
			Load(0);
		}

		public static void Run(float seconds)
		{
			for (double t = 0; t + 1e-6 < seconds; t += FrameTime) Frame();
		}

		public static void Frame()
		{
			frame++;
			realTime += FrameTime;
			Time.dt = FrameTime * Time.timeScale;
			Time.now += Time.dt;
			foreach (MonoBehaviour m in Behaviours())
				if (m.awoken && !m.started && m.isActiveAndEnabled)
				{
					m.started = true;
					if (Call(m, "Start", null, false) is IEnumerator e) m.StartCoroutine(e);
				}
			float dt = Time.dt;
			// Nothing caps how many fixed steps one frame runs, unlike Unity, which limits the
			// catch-up through Time.maximumDeltaTime.
			while (Time.timeScale > 0 && Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6)
			{
				Time.fixedNow += Time.fixedDeltaTime;
				Time.dt = Time.fixedDeltaTime;
				Each("FixedUpdate");
			}
			Time.dt = dt;
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.Ready()) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (GameObject g in Objects)
				foreach (Component c in g.components.ToArray())
				{
					if (c is Animator a && a.awoken && a.isActiveAndEnabled) a.Advance(dt);
					else if (c is Animation an && an.awoken && an.isActiveAndEnabled) an.Advance(dt);
				}
			Each("LateUpdate");
			foreach (Camera cam in Camera.allCameras)
			{
				cam.gameObject.SendMessage("OnPreRender", null, SendMessageOptions.DontRequireReceiver);
				cam.gameObject.SendMessage("OnPostRender", null, SendMessageOptions.DontRequireReceiver);
			}
			while (destroyQueue.Count > 0)
			{
				Object[] q = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in q) DestroyNow(o);
			}
			world.RemoveAll(g => g.destroyed);
			if (pendingLevel >= 0) Load(pendingLevel);
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			var l = new List<MonoBehaviour>();
			foreach (GameObject g in Objects) foreach (Component c in g.components) if (c is MonoBehaviour m) l.Add(m);
			return l;
		}
		static void Each(string message)
		{
			foreach (MonoBehaviour m in Behaviours()) if (m.started && m.isActiveAndEnabled) Call(m, message, null, false);
		}

		static void Load(int index)
		{
			pendingLevel = -1;
			foreach (GameObject g in new List<GameObject>(Roots)) if (!g.keep) DestroyNow(g);
			world.RemoveAll(g => g.destroyed);
			LoadedLevel = index;
			suspend++;
			try { if (BuildScene != null) BuildScene(SceneNames[index]); }
			finally { suspend--; }
			foreach (GameObject g in world.ToArray()) GameObject.Wake(g, false);
			if (levelLoadedBefore)
				foreach (MonoBehaviour m in Behaviours())
					if (m.gameObject.activeInHierarchy) Call(m, "OnLevelWasLoaded", index, true);
			levelLoadedBefore = true;
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			if (o is GameObject g)
			{
				if (!g.asset && g.activeInHierarchy) GameObject.Sleep(g);
				Kill(g);
				if (g.transform.parentRaw != null) g.transform.parentRaw.children.Remove(g.transform);
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component.");
			else if (o is Component c)
			{
				if (c is Behaviour b && b.enableSent) { b.enableSent = false; Send(c, "OnDisable"); }
				if (c.awoken) Send(c, "OnDestroy");
				if (c is MonoBehaviour m) m.StopAllCoroutines();
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}
		static void Kill(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (c.awoken) Send(c, "OnDestroy");
				if (c is MonoBehaviour m) m.StopAllCoroutines();
				c.destroyed = true;
			}
			g.destroyed = true;
			foreach (Transform ch in g.transform.children.ToArray()) Kill(ch.gameObject);
		}

		// Input feed: the flags hold during the next frame.
		public static void SetPointer(Vector3 screenPos) { Input.pointer = screenPos; }
		public static void SetButton(bool down)
		{
			if (down && !Input.button) Input.down = true;
			if (!down && Input.button) Input.up = true;
			Input.button = down;
		}
		public static void PressKey(KeyCode key) { Input.keys.Add(key); }
		public static void Scroll(float amount) { Input.scroll += amount; }

		// Messages: a method of the given name, any access level, on the class or its bases.
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, object arg, bool hasArg)
		{
			string key = type.FullName + ":" + name + ":" + (hasArg ? (arg == null ? "null" : arg.GetType().FullName) : "");
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0 && none == null) none = m;
					else if (p.Length == 1 && one == null && hasArg &&
						(arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg))) one = m;
				}
			found = arg != null ? one ?? none : none ?? one;
			methods[key] = found;
			return found;
		}
		static object Call(Component c, string name, object arg, bool hasArg)
		{
			if (!(c is MonoBehaviour)) return null;
			MethodInfo m = FindMethod(c.GetType(), name, arg, hasArg);
			if (m == null) return null;
			try { return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}
		/// Calls the message on the component; false when it has no such method.
		internal static bool Send(Component c, string name, object arg = null, bool hasArg = false)
		{
			if (!(c is MonoBehaviour) || FindMethod(c.GetType(), name, arg, hasArg) == null) return false;
			Call(c, name, arg, hasArg);
			return true;
		}
		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.LogException(e);
		}
	}
}
