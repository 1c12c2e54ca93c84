// Stand-in for the Unity engine (not Unity's code): Debug, Time, Application, scenes, PlayerPrefs kept in a
// JSON file, Resources read from src/Assets/Resources, and WWW/WWWForm over real HTTP.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { UnityHost.AddLog(LogType.Log, message); }
		public static void LogWarning(object message) { UnityHost.AddLog(LogType.Warning, message); }
		public static void LogError(object message) { UnityHost.AddLog(LogType.Error, message); }
		public static void LogException(Exception exception) { UnityHost.AddLog(LogType.Exception, exception); }
		/// <summary>
		/// Draws nothing here, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Time
	{
		public const float Step = 1f / 30f;
		static readonly Stopwatch clock = Stopwatch.StartNew();
		public static float time { get; private set; }
		public static float timeScale = 1f;
		/// <summary>
		/// This is a fixed 1/30 s times timeScale here, where Unity gives the real length of the
		/// last frame.
		/// </summary>
		public static float deltaTime { get { return Step * timeScale; } }
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
		internal static void Advance() { time += deltaTime; }
		internal static void Reset() { time = 0; frameCount = 0; timeScale = 1f; }
	}

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

	public static class Application
	{
		public static SystemLanguage systemLanguage { get { return UnityHost.SystemLanguage; } }
		public static string persistentDataPath { get { return UnityHost.PersistentDataPath; } }
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return SceneManagement.SceneManager.LoadSceneAsync(levelName); }
		/// <summary>
		/// The URL is only logged and recorded in UnityHost.OpenedURLs here, where Unity opens it
		/// in the browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
			UnityHost.OpenedURLs.Add(url);
		}
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// The PNG is made from a new texture of the screen's size, not from the rendered frame
			// that Unity captures.
			File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
			Debug.Log("screenshot written: " + path);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public static class Screen
	{
		/// <summary>
		/// These are settable fields with fixed starting sizes here, where Unity's are read-only
		/// and follow the real window.
		/// </summary>
		public static int width = 1280;
		public static int height = 800;
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		static void Set(string key, object v)
		{
			Values[key] = JsonSerializer.SerializeToElement(v);
			// Every set writes the whole file at once, where Unity keeps changes in memory until
			// Save or quit.
			Save();
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
		}
		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";
		}
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	public class TextAsset : Object
	{
		string _text;
		public TextAsset() { }
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
		public override string ToString() { return _text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string[] extensions = { ".json", ".txt", ".csv" };

		internal static string FindFile(string path)
		{
			foreach (string ext in extensions)
			{
				string f = Path.Combine(UnityHost.ResourcesPath, path + ext);
				if (File.Exists(f)) return f;
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			if (loaded.TryGetValue(key, out Object o) && o != null) return o;
			string file = FindFile(path);
			string name = Path.GetFileName(path);
			Object asset = null;
			// Components, GameObjects, textures, materials and sprites are made even when no file
			// is found, where Unity returns null for a path it can't find.
			if (typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				Engine.creatingAsset = true;
				try
				{
					GameObject go = new GameObject(name, true);
					Component c = go.AddComponent(systemTypeInstance);
					if (file != null) JsonUtility.FromJsonOverwrite(File.ReadAllText(file), c);
					asset = c;
				}
				finally { Engine.creatingAsset = false; }
			}
			else if (systemTypeInstance == typeof(GameObject))
			{
				asset = new GameObject(name, true);
			}
			else if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				asset = new TextAsset(File.ReadAllText(file));
			}
			else if (typeof(Texture).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(Material) || systemTypeInstance == typeof(Sprite))
			{
				asset = (Object)Activator.CreateInstance(systemTypeInstance == typeof(Texture) ? typeof(Texture2D) : systemTypeInstance);
			}
			if (asset == null) return null;
			asset.name = name;
			loaded[key] = asset;
			return asset;
		}

		internal static void Clear() { loaded.Clear(); }
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW : IDisposable
	{
		readonly Task task;
		string _text = "";
		string _error;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			task = Run(url, form);
			Web.Track(this, task);
		}

		async Task Run(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null
					? await Web.client.GetAsync(url)
					: await Web.client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				_text = System.Text.Encoding.UTF8.GetString(await r.Content.ReadAsByteArrayAsync());
				if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception ex)
			{
				_error = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
				_text = "";
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string text { get { return isDone ? _text : ""; } }
		public string error { get { return isDone ? _error : null; } }
		/// <summary>
		/// Empty here, where Unity's Dispose stops a download that is under way.
		/// </summary>
		public void Dispose() { }
	}

	internal static class Web
	{
		internal static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<Task> pending = new List<Task>();
		internal static void Track(WWW w, Task t) { lock (pending) pending.Add(t); }
		// the host runs frames faster than the wall clock: an answer under way arrives before the next frame
		internal static void WaitForRequests()
		{
			Task[] tasks;
			lock (pending) { tasks = pending.ToArray(); pending.Clear(); }
			if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(15));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation { sceneName = sceneName };
			if (!Engine.scenes.ContainsKey(sceneName)) { Engine.LoadScene(sceneName); op.isDone = true; return op; }
			Engine.loading.Add(op);
			return op;
		}
	}
}
