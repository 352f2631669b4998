// Stand-in for the Unity engine's player loop: what the host (the player program, or a test) drives.
// Frames, scenes, prefabs, queued input and the engine's log. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Each Frame advances unscaled time by exactly this step, and scaled time by the step
		/// times timeScale. The clock therefore moves by a fixed amount per frame, where Unity
		/// measures each frame's real duration.
		/// </summary>
		public const float FrameStep = 0.02f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<KeyValuePair<double, Action>> later = new List<KeyValuePair<double, Action>>();
		static readonly Queue<InputFrame> inputQueue = new Queue<InputFrame>();
		static string pendingLevel;

		internal class InputFrame
		{
			public readonly List<Touch> touches = new List<Touch>();
			public readonly List<KeyCode> keys = new List<KeyCode>();
		}
		internal static InputFrame input = new InputFrame();

		// Clock: scaled time drives Time.time and WaitForSeconds, unscaled time drives realtimeSinceStartup.
		internal static double time, unscaledTime;
		internal static float timeScale = 1f;

		public static readonly List<string> Log = new List<string>();
		public static TextWriter Out = Console.Out;
		public static string LoadedLevel = "";
		public static bool QuitRequested;
		public static bool IsEditor;
		public static int ScreenWidth = 800, ScreenHeight = 480;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PrefsPath;
		// The text of the IMGUI button the user presses in the next OnGUI pass.
		internal static string pressedButton;
		public static readonly List<string> GuiLines = new List<string>();

		// Back to a fresh engine: no objects, scenes, prefabs, queued work or log; the clock at 0. PlayerPrefs are
		// emptied, or read back from the prefs file when keepPrefs (a restart of the game).
		public static void Reset(bool keepPrefs = false)
		{
			// What the last run left behind is gone: a reference kept in a static now equals null.
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); destroyQueue.Clear(); scenes.Clear(); prefabs.Clear(); later.Clear(); inputQueue.Clear();
			input = new InputFrame();
			pendingLevel = null; LoadedLevel = ""; QuitRequested = false; IsEditor = false; pressedButton = null;
			time = unscaledTime = 0; timeScale = 1f;
			ScreenWidth = 800; ScreenHeight = 480;
			Log.Clear(); GuiLines.Clear();
			Resources.cache.Clear();
			GUI.color = Color.white;
			AndroidDevice.Reset();
			if (keepPrefs) PlayerPrefs.Load(); else PlayerPrefs.DeleteAll();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// A prefab: an object outside the scene that Resources.Load(path) returns and Instantiate copies.
		public static GameObject Prefab(string name, string resourcePath = null)
		{
			GameObject go = new GameObject(name, true);
			if (resourcePath != null) prefabs[resourcePath] = go;
			return go;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject go in new List<GameObject>(objects))
				if (go.transform.parent == null && !go.isAsset && !go.keepOnLoad) DestroyNow(go);
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			LoadedLevel = name;
			Debug.Log("[scene] " + name);
			// As a scene loads, Awake runs once every object and field is in place.
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in SceneObjects()) if (go.transform.parent == null && go.activeInHierarchy) Awaken(go);
		}
		static bool loading;
		internal static void RequestLoad(string name) { pendingLevel = name; }

		// Runs one work item on a later frame (after delaySeconds of unscaled time), never inside the caller.
		public static void Later(Action action, float delaySeconds = 0f)
		{
			later.Add(new KeyValuePair<double, Action>(unscaledTime + delaySeconds, action));
		}

		// Input for the coming frames: each queued frame is consumed by one Frame().
		public static void Tap(float x, float y)
		{
			QueueTouch(new Vector2(x, y), Vector2.zero, TouchPhase.Began);
			QueueTouch(new Vector2(x, y), Vector2.zero, TouchPhase.Ended);
		}
		public static void Drag(float x1, float y1, float x2, float y2, int steps = 10)
		{
			Vector2 a = new Vector2(x1, y1), b = new Vector2(x2, y2), prev = a;
			QueueTouch(a, Vector2.zero, TouchPhase.Began);
			for (int i = 1; i <= steps; i++)
			{
				Vector2 p = a + (b - a) * ((float)i / steps);
				QueueTouch(p, p - prev, TouchPhase.Moved);
				prev = p;
			}
			QueueTouch(b, Vector2.zero, TouchPhase.Ended);
		}
		static void QueueTouch(Vector2 pos, Vector2 delta, TouchPhase phase)
		{
			InputFrame f = new InputFrame();
			f.touches.Add(new Touch { fingerId = 0, position = pos, deltaPosition = delta, phase = phase, tapCount = 1 });
			inputQueue.Enqueue(f);
		}
		public static void Key(KeyCode key)
		{
			InputFrame f = new InputFrame();
			f.keys.Add(key);
			inputQueue.Enqueue(f);
		}
		public static bool InputPending { get { return inputQueue.Count > 0; } }
		public static void PressButton(string text) { pressedButton = text; }

		/// <summary>
		/// Due Later work runs first, then one pass each of Start, Update, coroutines, LateUpdate
		/// and OnGUI. Unlike Unity, this stub never calls FixedUpdate, and it calls OnGUI once per
		/// frame rather than once per GUI event.
		/// </summary>
		public static void Frame()
		{
			input = inputQueue.Count > 0 ? inputQueue.Dequeue() : new InputFrame();
			GuiLines.Clear();
			foreach (KeyValuePair<double, Action> item in new List<KeyValuePair<double, Action>>(later))
			{
				if (item.Key > unscaledTime + 1e-6) continue;
				later.Remove(item);
				item.Value();
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started || !b.isActiveAndEnabled || b.destroyed) continue;
				b.started = true;
				object r = Call(b, "Start");
				if (r is IEnumerator e) StartCoroutine(b, e, "Start");
			}
			foreach (MonoBehaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
			foreach (MonoBehaviour b in Behaviours()) StepCoroutines(b);
			foreach (MonoBehaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate");
			foreach (MonoBehaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "OnGUI");
			FlushDestroy();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
			unscaledTime += FrameStep;
			time += FrameStep * timeScale;
		}

		// Frames until the given seconds of unscaled time have passed.
		public static void Run(float seconds)
		{
			double end = unscaledTime + seconds - 1e-6;
			while (unscaledTime < end && !QuitRequested) Frame();
		}

		// The app goes to the background (true) or comes back (false): OnApplicationPause on every script.
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) if (b.go.activeInHierarchy) Call(b, "OnApplicationPause", paused);
		}

		// ---- internals ----
		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed && !go.IsAsset) yield return go;
		}
		public static IEnumerable<GameObject> Objects() { return SceneObjects(); }
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour m && !m.destroyed) list.Add(m);
			return list;
		}

		internal static void Awaken(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) AwakeComponent(c);
			foreach (Transform child in go.transform.children.ToArray()) if (child.go.activeSelf) Awaken(child.go);
		}
		internal static void AwakeComponent(Component c)
		{
			if (c is MonoBehaviour m && !m.awoken && !loading && m.go.activeInHierarchy)
			{
				m.awoken = true;
				Call(m, "Awake");
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int argCount, object arg)
		{
			MethodInfo fallback = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (argCount < 0 && ps.Length == 0) return m;
					if (argCount == 1 && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
					if (ps.Length <= 1 && fallback == null) fallback = m;
				}
			}
			return fallback;
		}

		// Calls a message method on one script if it has one; returns what it returned.
		internal static object Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg != null ? 1 : -1, arg);
			if (m == null) return null;
			return Invoke(b, m, arg);
		}
		static object Invoke(MonoBehaviour b, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
				args[0] = arg != null && !ps[0].ParameterType.IsInstanceOfType(arg) ? Convert.ChangeType(arg, ps[0].ParameterType)
					: arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null);
			try
			{
				object r = m.Invoke(m.IsStatic ? null : b, args);
				if (r is IEnumerator e && m.Name != "Start") StartCoroutine(b, e, m.Name);
				return r;
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException);
				return null;
			}
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				MethodInfo m = FindMethod(b.GetType(), name, hasValue ? 1 : -1, value);
				if (m == null) continue;
				received = true;
				Invoke(b, m, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			owner.coroutines.Add(c);
			Advance(c);
			return c;
		}
		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception ex) { Debug.LogException(ex); more = false; }
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			// A yield of null, or of any value the checks below do not handle, resumes at the next
			// coroutine step. For a coroutine started during Update, that step comes later in the
			// same frame, where Unity resumes it on the next frame.
			c.resumeAt = time;
			c.waitingFor = null;
			if (y is WaitForSeconds w) c.resumeAt = time + w.seconds;
			else if (y is Coroutine other) c.waitingFor = other;
			else if (y is IEnumerator nested) c.waitingFor = StartCoroutine(c.owner, nested, null);
		}
		static void StepCoroutines(MonoBehaviour b)
		{
			if (b.coroutines.Count == 0) return;
			if (!b.go.activeInHierarchy) { b.coroutines.Clear(); return; }
			foreach (Coroutine c in b.coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.waitingFor != null ? !c.waitingFor.done : time + 1e-6 < c.resumeAt) continue;
				Advance(c);
			}
			b.coroutines.RemoveAll(c => c.done);
		}

		internal static void QueueDestroy(Object obj)
		{
			if ((object)obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}
		static void FlushDestroy()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
		}
		/// <summary>
		/// A Transform passed in falls to the last branch and is only marked destroyed, with no
		/// error and still attached to its object. Unity refuses to destroy a Transform and logs an
		/// error.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.go);
				foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				if (go.transform.parentTr != null) go.transform.parentTr.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
				c.destroyed = true;
				if (c.go != null) c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// Instantiate: a copy of the object, its children and their scripts, with references inside the copied
		// hierarchy pointed at the copies (as Unity does), placed in the scene.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (!(pair.Value is Component c) || c is Transform) continue;
				for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v is Object r && map.TryGetValue(r, out Object mapped)) f.SetValue(c, mapped);
						else if (v is IList list && (v is System.Array || v.GetType().IsGenericType))
						{
							// Serialized arrays and lists are copied, their elements mapped like fields.
							IList copyList = v is System.Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(v.GetType(), list);
							for (int i = 0; i < copyList.Count; i++)
								if (copyList[i] is Object e && map.TryGetValue(e, out Object me)) copyList[i] = me;
							f.SetValue(c, copyList);
						}
					}
			}
			copy.name = original.name + "(Clone)";
			if (copy.activeInHierarchy) Awaken(copy);
			return copy;
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst.activeFlag = src.activeFlag;
			dst.layer = src.layer;
			dst.tag = src.tag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.parentTr = parent;
			if (parent != null) parent.children.Add(dst.transform);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localScale = src.transform.localScale;
			dst.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)CloneMembers(c);
				cc.go = dst;
				dst.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.go, dst.transform, map);
			return dst;
		}
		static object CloneMembers(Component c)
		{
			Component cc = (Component)Activator.CreateInstance(c.GetType());
			for (Type t = c.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every instance field that is not readonly is copied, private non-serialized
					// ones included. Unity's Instantiate copies only serialized fields and leaves
					// the rest at their defaults.
					if (f.IsInitOnly || f.DeclaringType == typeof(MonoBehaviour) || f.Name == "go" || f.Name == "destroyed") continue;
					f.SetValue(cc, f.GetValue(c));
				}
			if (c is Behaviour b) ((Behaviour)cc).enabled = b.enabled;
			return cc;
		}
	}
}
