// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): a hierarchy of objects whose behaviours get their messages by name.
// Written from the game's calls; Engine.cs steps the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name = string.Empty;
		internal bool destroyed;

		public static void Destroy(Object obj) { if (obj != null) Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects: " + go.name);
			else go.persistent = true;
		}

		public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Func<GameObject> factory;
		internal bool persistent;
		internal bool isRoot;
		bool active = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			isRoot = true;
			Engine.roots.Add(this);
			if (Engine.building == 0) Engine.Refresh(this);
		}

		internal GameObject(string name, Func<GameObject> factory)
		{
			this.name = name;
			this.factory = factory;
			transform = new Transform();
			Attach(transform);
		}

		void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get {
				if (!active || destroyed) return false;
				Transform p = transform.parent;
				return p == null ? isRoot : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (Engine.building == 0) Engine.Refresh(this);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.FirstOrDefault(c => c is T && !c.destroyed) as T; }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy) list.AddRange(components.OfType<T>());
			foreach (Transform t in transform.children) list.AddRange(t.gameObject.GetComponentsInChildren<T>(includeInactive));
			return list.ToArray();
		}

		/// <summary>
		/// Unity's SendMessage by default logs an error when no component has the method; here a
		/// missing receiver passes silently.
		/// </summary>
		public void SendMessage(string method, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) Engine.Call(c, method, value == null ? new object[0] : new[] { value });
			}
		}

		public void BroadcastMessage(string method, object value = null)
		{
			SendMessage(method, value);
			foreach (Transform t in transform.children.ToArray()) t.gameObject.BroadcastMessage(method, value);
		}

		/// <summary>
		/// Matches on the name only; Unity's Find also takes a slash-separated path, which here
		/// matches only an object whose name literally holds the slashes.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject root in Engine.roots.ToArray()) {
				GameObject found = Engine.FindActive(root, name);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
		public void BroadcastMessage(string method, object value = null) { gameObject.BroadcastMessage(method, value); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform mParent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;

		public Transform parent {
			get { return mParent; }
			set { SetParent(value); }
		}

		/// <summary>
		/// Local position, scale and angles stay as they were, whereas Unity's parent setter and
		/// one-argument SetParent keep the world position by changing the local values.
		/// </summary>
		public void SetParent(Transform value)
		{
			if (mParent != null) mParent.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			mParent = value;
			gameObject.isRoot = value == null;
			if (value != null) value.children.Add(this);
			else Engine.roots.Add(gameObject);
			Engine.Refresh(gameObject);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.gameObject.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		public bool enabled {
			get { return mEnabled; }
			set {
				if (mEnabled == value) return;
				mEnabled = value;
				if (gameObject != null && Engine.building == 0) Engine.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledState;

		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Pending(this, method, Time.time + time)); }

		public void CancelInvoke(string method) { Engine.invokes.RemoveAll(p => p.target == this && p.method == method); }
	}
}
