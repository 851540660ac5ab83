// Stand-in for the part of the Unity player that runs scripts: it loads the scenes and prefabs a
// host registers, sends Awake/OnEnable/Start/Update/OnDisable/OnDestroy by name, runs Invoke
// timers and steps frames of 1/60 s.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour target; public string method; public float time;
			public Pending(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
		}

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Action> frameHooks = new List<Action>();
		internal static int building;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;

		public const float FrameTime = 1f / 60f;
		public static string CurrentScene { get; private set; }
		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string name, Func<GameObject> build) { prefabs[name] = build; }

		internal static GameObject LoadPrefab(string name)
		{
			return prefabs.TryGetValue(name, out Func<GameObject> f) ? new GameObject(name, f) : null;
		}

		/// <summary>Builds a prefab or scene: Awake and OnEnable wait until the whole tree stands.</summary>
		internal static T Build<T>(Func<T> build)
		{
			building++;
			try { return build(); }
			finally {
				building--;
				if (building == 0) foreach (GameObject root in roots.ToArray()) Refresh(root);
			}
		}

		internal static GameObject Instantiate(GameObject original)
		{
			// Unity's Instantiate copies any object as it stands, but here only an object carrying
			// a prefab factory can be cloned, and the copy is rebuilt by running that factory, so
			// changes made to the loaded prefab are not carried over.
			if (original.factory == null) throw new ArgumentException("Only prefabs can be instantiated here: " + original.name);
			return Build(original.factory);
		}

		public static void LoadLevel(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			pendingScene = name;
		}

		static void DoLoad(string name)
		{
			foreach (GameObject root in roots.ToArray()) {
				if (!root.persistent) DestroyNow(root);
			}
			CurrentScene = name;
			Time.levelStart = Time.time;
			Build<object>(() => { scenes[name](); return null; });
		}

		/// <summary>Brings a subtree's behaviours in line with its active state: Awake the first time,
		/// then OnEnable or OnDisable on each change.</summary>
		internal static void Refresh(GameObject go)
		{
			if (building > 0 || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) {
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				bool active = go.activeInHierarchy;
				if (active && !mb.awoken) {
					mb.awoken = true;
					Call(mb, "Awake");
				}
				bool on = go.activeInHierarchy && mb.enabled && !mb.destroyed;
				if (on != mb.enabledState) {
					mb.enabledState = on;
					Call(mb, on ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		/// <summary>Calls a message on a behaviour by name, private methods included; a missing
		/// receiver is no error. An exception in a script is rethrown.</summary>
		internal static void Call(Component target, string method, params object[] args)
		{
			Type type = target.GetType();
			string key = type.FullName + ":" + method + ":" + args.Length;
			if (!methods.TryGetValue(key, out MethodInfo mi)) {
				for (Type t = type; t != null && mi == null; t = t.BaseType) {
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
				}
				methods[key] = mi;
			}
			if (mi == null) return;
			try { mi.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static GameObject FindActive(GameObject go, string name)
		{
			if (!go.activeInHierarchy) return null;
			if (go.name == name) return go;
			foreach (Transform t in go.transform.children.ToArray()) {
				GameObject found = FindActive(t.gameObject, name);
				if (found != null) return found;
			}
			return null;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray()) Collect(root, list);
			return list;
		}

		static void Collect(GameObject go, List<MonoBehaviour> list)
		{
			if (!go.activeInHierarchy) return;
			list.AddRange(go.components.OfType<MonoBehaviour>().Where(mb => mb.enabled && !mb.destroyed));
			foreach (Transform t in go.transform.children) Collect(t.gameObject, list);
		}

		/// <summary>One frame: Start (also of what a Start creates), Update, due Invokes, tweens, then
		/// destruction and a requested scene load at the end of the frame.</summary>
		public static void Step()
		{
			// Time moves by exactly 1/60 s a step, whatever real time passes, where Unity moves it
			// by the measured frame time; Run(0.5) is therefore exactly 30 steps.
			Time.time += FrameTime;
			MonoBehaviour[] starting;
			while ((starting = Live().Where(mb => !mb.started && mb.enabledState).ToArray()).Length > 0) {
				foreach (MonoBehaviour mb in starting) {
					if (mb.started || !mb.enabledState) continue;
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Live().ToArray()) {
				if (mb.started && mb.enabledState) Call(mb, "Update");
			}
			while (true) {
				Pending due = invokes.Where(p => p.time <= Time.time + 0.0001f).OrderBy(p => p.time).FirstOrDefault();
				if (due == null) break;
				invokes.Remove(due);
				Call(due.target, due.method);
			}
			foreach (Action hook in frameHooks.ToArray()) hook();
			foreach (Object obj in destroyQueue.ToArray()) {
				if (obj is GameObject go) DestroyNow(go);
				else if (obj is Component c) DestroyComponent(c);
			}
			destroyQueue.Clear();
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				DoLoad(name);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++) Step();
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			c.destroyed = true;
			if (c is MonoBehaviour mb) {
				if (mb.enabledState) { mb.enabledState = false; Call(mb, "OnDisable"); }
				if (mb.awoken) Call(mb, "OnDestroy");
				invokes.RemoveAll(p => p.target == mb);
			}
			c.gameObject.components.Remove(c);
		}

		/// <summary>OnDestroy runs before the children go, so a child moved away there survives.</summary>
		internal static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour) DestroyComponent(c);
			}
			foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
			go.destroyed = true;
			Transform parent = go.transform.parent;
			if (parent != null) parent.children.Remove(go.transform);
			roots.Remove(go);
		}
	}
}
