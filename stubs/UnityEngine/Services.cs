// Stand-in for the Unity engine (UnityEngine): clock, application, screen, input, log, PlayerPrefs (kept in a
// plain file), Resources (read from the Resources folder) and the asset and component types the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Clock, screen, input and logging read and write Host's fields rather than an engine. A test
	/// drives time, screen size, keys and touches by setting Host state, and reads logged lines
	/// back from Host.Log.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get { return Host.FrameStep * Host.timeScale; } }
		public static float unscaledDeltaTime { get { return Host.FrameStep; } }
		public static float time { get { return (float)Host.time; } }
		public static float realtimeSinceStartup { get { return (float)Host.unscaledTime; } }
		public static float timeScale { get { return Host.timeScale; } set { Host.timeScale = value; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Host.LoadedLevel; } }
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void Quit() { Debug.Log("[app] quit"); Host.QuitRequested = true; }
		/// <summary>
		/// This only logs the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[app] open URL " + url); }
		public static int targetFrameRate { get; set; } = -1;
		// The game runs as on an Android phone; a test may set Host.IsEditor for the editor paths.
		public static bool isEditor { get { return Host.IsEditor; } }
		public static RuntimePlatform platform { get { return Host.IsEditor ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android; } }
	}

	public static class Screen
	{
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
		/// <summary>
		/// The fullscreen argument is ignored; only Host's stored size changes.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Host.ScreenWidth = width; Host.ScreenHeight = height; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.input.keys.Contains(key); }
		public static int touchCount { get { return Host.input.touches.Count; } }
		public static Touch GetTouch(int index) { return Host.input.touches[index]; }
		public static Touch[] touches { get { return Host.input.touches.ToArray(); } }
	}

	public static class Debug
	{
		static void Write(string line)
		{
			Host.Log.Add(line);
			Host.Out?.WriteLine(line);
		}
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// The context object is dropped, where Unity links the logged message to it.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
	}

	// Values kept in memory and written through to Host.PrefsPath (one "key<TAB>type<TAB>value" a line), so a
	// second run sees the first run's saves.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { values[key] = value; Save(); }
		public static void SetString(string key, string value) { values[key] = value; Save(); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); Save(); }
		public static IEnumerable<KeyValuePair<string, object>> All() { return new SortedDictionary<string, object>(values); }

		public static void Save()
		{
			if (Host.PrefsPath == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string text = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(Host.PrefsPath, sb.ToString());
		}
		internal static void Load()
		{
			values.Clear();
			if (Host.PrefsPath == null || !File.Exists(Host.PrefsPath)) return;
			foreach (string line in File.ReadAllLines(Host.PrefsPath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string text = Unescape(p[2]);
				values[Unescape(p[0])] = p[1] == "int" ? int.Parse(text) : p[1] == "float" ? float.Parse(text, System.Globalization.CultureInfo.InvariantCulture) : (object)text;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}
	}

	// Loads from the Resources folder by path without extension: text as TextAsset, PNG as Texture2D (its size
	// read from the file), WAV as AudioClip, JSON into a ScriptableObject type, and the prefabs the host registers.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.FullName;
			if (cache.TryGetValue(key, out Object cached)) return cached;
			Object asset = Read(path, systemTypeInstance);
			if (asset != null) { asset.name = Path.GetFileName(path); cache[key] = asset; }
			return asset;
		}
		static Object Read(string path, Type type)
		{
			if (Host.prefabs.TryGetValue(path, out GameObject prefab))
				return type.IsAssignableFrom(typeof(GameObject)) ? prefab : null;
			string file = FindFile(path);
			if (file == null) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".png")
			{
				if (!type.IsAssignableFrom(typeof(Texture2D))) return null;
				byte[] b = File.ReadAllBytes(file);
				return new Texture2D(ReadInt(b, 16), ReadInt(b, 20));
			}
			if (ext == ".wav")
			{
				if (!type.IsAssignableFrom(typeof(AudioClip))) return null;
				byte[] b = File.ReadAllBytes(file);
				int byteRate = BitConverter.ToInt32(b, 28);
				return new AudioClip { length = byteRate > 0 ? (b.Length - 44) / (float)byteRate : 0f };
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type))
				return (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, new JsonSerializerOptions { IncludeFields = true });
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			return new TextAsset(File.ReadAllText(file));
		}
		static int ReadInt(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
		static string FindFile(string path)
		{
			string dir = Path.Combine(Host.ResourcesPath, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			foreach (string f in Directory.GetFiles(dir)) if (Path.GetFileNameWithoutExtension(f) == name) return f;
			return null;
		}
		/// <summary>
		/// This frees nothing and returns nothing, where Unity unloads unreferenced assets and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public class ScriptableObject : Object { }

	public class Shader : Object
	{
		/// <summary>
		/// This always gives a new shader carrying the requested name and never null, where Unity
		/// returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void Apply() { }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	// Plays nothing: keeps what it is playing, at what volume, and every one-shot it was asked for.
	public class AudioSource : Behaviour
	{
		double startedAt;
		bool playing;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public bool isPlaying { get { return playing && clip != null && (loop || Host.unscaledTime < startedAt + clip.length); } }
		public void Play() { playing = true; startedAt = Host.unscaledTime; }
		public void PlayOneShot(AudioClip clip) { if (clip != null) oneShots.Add(clip); }
		/// <summary>
		/// volumeScale is ignored, so the one-shot is recorded exactly as with the single-argument
		/// call.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { PlayOneShot(clip); }
	}

	public class Camera : Behaviour
	{
		public int cullingMask { get; set; } = -1;
		public static Camera main
		{
			get
			{
				// This takes the first active, enabled camera in Host's scene order whatever its
				// tag, where Unity returns the first enabled camera tagged MainCamera.
				foreach (GameObject go in Host.SceneObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.isActiveAndEnabled) return c;
				}
				return null;
			}
		}
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }
	}
}
