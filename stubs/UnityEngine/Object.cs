// Stand-in for the Unity engine (UnityEngine): objects, components and the scene graph, headless.
// Only the members the game's scripts call; lifecycle and frames are run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects keep their own component lists, active flags and parent links. Awakening,
	/// destruction, cloning, message sending and coroutine scheduling are handed to Host, so engine
	/// callbacks happen only when Host runs them.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Unity's rule: a destroyed object compares equal to null and tests false.
		internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other)
		{
			if (other == null) return IsNull(this);
			return other is Object o && this == o;
		}
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Host.QueueDestroy(obj); }
		public static void Destroy(Object obj, float t) { if (t <= 0) Host.QueueDestroy(obj); else Host.Later(() => Host.QueueDestroy(obj), t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			if (original is GameObject g) return Host.Clone(g);
			if (original is Component c) { GameObject copy = Host.Clone(c.gameObject); return copy.GetComponent(c.GetType()); }
			Object o = (Object)original.MemberwiseClone();
			o.destroyed = false;
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		readonly Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			Host.Register(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeFlag && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}
		internal bool IsAsset { get { return tr.root.gameObject.isAsset; } }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			// Only activation reaches Host. Deactivating just clears the flag, whereas Unity sends
			// OnDisable to the object's enabled behaviours.
			if (value && activeInHierarchy) Host.Awaken(this);
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType);
			c.go = this;
			components.Add(c);
			if (activeInHierarchy && !IsAsset) Host.AwakeComponent(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, true, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, false, options); }

		// By name among the active objects, or by path from a root ("/GUI/GUIMgr#gameplay", "UI Root/Camera").
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				string[] parts = path.Split(new[] { '/' }, 2);
				foreach (GameObject root in Host.SceneObjects())
				{
					if (root.tr.parent != null || root.name != parts[0] || !root.activeInHierarchy) continue;
					if (parts.Length == 1) return root;
					Transform t = root.tr.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Host.SceneObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain flag, so setting it calls no OnEnable or OnDisable, which Unity does.
		/// isActiveAndEnabled still reads it.
		/// </summary>
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled { get { return enabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName, value != null ? 1 : -1, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = m.GetParameters().Length == 1 ? new[] { value } : new object[0];
			return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal double resumeAt;
		internal Coroutine waitingFor;
		internal bool done;
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTr;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }
		// World position: the parents' positions added up (no rotation or scale in this stand-in).
		public Vector3 position
		{
			get { return parentTr == null ? localPosition : parentTr.position + localPosition; }
			set { localPosition = parentTr == null ? value : value - parentTr.position; }
		}
		public Transform parent
		{
			get { return parentTr; }
			set { SetParent(value); }
		}
		public void SetParent(Transform p)
		{
			if (parentTr != null) parentTr.children.Remove(this);
			// Only the parent changes, so localPosition stays and the world position follows the
			// new parent: local (1,0,0) under a parent at (5,0,0) ends at world (6,0,0). Unity's
			// SetParent and parent setter keep the world position by default instead.
			parentTr = p;
			if (p != null)
			{
				p.children.Add(this);
				if (go.activeInHierarchy && !go.IsAsset) Host.Awaken(go);
			}
		}
		public Transform root { get { return parentTr == null ? this : parentTr.root; } }
		public int childCount { get { return children.Count; } }
		// A child by name, or by path "a/b" below this transform.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (!c.destroyed && c.go.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}
}
