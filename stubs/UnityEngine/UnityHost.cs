// Stand-in for the Unity engine (not Unity's code): the calls by which the host (the player in player/, or a
// test) does what Unity's player and its user would do: scenes, frames, input, and what is on the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class LogEntry
	{
		public LogType type;
		public string message;
		public override string ToString() { return (type == LogType.Log ? "" : "[" + type + "] ") + message; }
	}

	public static class UnityHost
	{
		public static readonly List<LogEntry> Log = new List<LogEntry>();
		public static readonly List<string> OpenedURLs = new List<string>();
		public static SystemLanguage SystemLanguage = SystemLanguage.English;
		static string persistentDataPath, resourcesPath;

		public static string PersistentDataPath
		{
			get { return persistentDataPath ?? (persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".swc")); }
			set { persistentDataPath = value; }
		}

		// src/Assets/Resources, copied beside the build; else found above the working folder
		public static string ResourcesPath
		{
			get
			{
				if (resourcesPath != null) return resourcesPath;
				string beside = Path.Combine(AppContext.BaseDirectory, "Resources");
				if (Directory.Exists(beside)) return resourcesPath = beside;
				for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, "src", "Assets", "Resources");
					if (Directory.Exists(p)) return resourcesPath = p;
				}
				return resourcesPath = beside;
			}
			set { resourcesPath = value; }
		}

		internal static void AddLog(LogType type, object message)
		{
			LogEntry e = new LogEntry { type = type, message = message == null ? "Null" : message.ToString() };
			lock (Log) Log.Add(e);
		}

		public static string CurrentScene { get { return Engine.currentScene; } }

		public static void RegisterScene(string name, Action builder) { Engine.scenes[name] = builder; }

		// called with the scene's name before its objects go, when another scene is loaded
		public static event Action<string> SceneUnloading { add { Engine.SceneUnloading += value; } remove { Engine.SceneUnloading -= value; } }

		// as playing that scene in the editor would: the scene's objects are built, then woken
		public static void LoadScene(string name) { Engine.LoadScene(name); }

		public static void Frame() { Engine.Frame(); }

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Time.Step));
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			for (float t = 0; t < maxSeconds; t += Time.Step)
			{
				if (condition()) return true;
				Engine.Frame();
			}
			return condition();
		}

		// the object's point on the screen, through the main camera
		public static Vector3 ScreenPointOf(GameObject go)
		{
			Camera cam = Camera.main;
			return cam != null ? cam.WorldToScreenPoint(go.transform.position) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		}

		static void Mouse(GameObject go, string message)
		{
			if (go == null || !go.activeInHierarchy || go.GetComponent<Collider>() is Collider c && !c.enabled) return;
			Engine.inFrame = true;
			try { go.SendMessage(message, SendMessageOptions.DontRequireReceiver); }
			finally { Engine.inFrame = false; }
		}

		public static void Click(GameObject go)
		{
			Input.mousePosition = ScreenPointOf(go);
			Input.mouseHeld.Add(0);
			Mouse(go, "OnMouseDown");
			Engine.Frame();
			Input.mouseHeld.Remove(0); Input.mouseUp.Add(0);
			Mouse(go, "OnMouseUp");
			Mouse(go, "OnMouseUpAsButton");
			Engine.Frame();
		}

		// mouse down on the object at its point on the screen, moved by dx, dy pixels over that time, then up
		public static void Drag(GameObject go, float dx, float dy, float seconds)
		{
			Vector3 start = ScreenPointOf(go);
			Input.mousePosition = start;
			Input.mouseHeld.Add(0);
			Input.touches.Clear();
			Input.touches.Add(new Touch { position = start, phase = TouchPhase.Began });
			Mouse(go, "OnMouseDown");
			Engine.Frame();
			int frames = Math.Max(1, (int)Math.Round(seconds / Time.Step));
			Vector3 last = start;
			for (int i = 1; i <= frames; i++)
			{
				Vector3 p = start + new Vector3(dx, dy, 0) * (i / (float)frames);
				Input.mousePosition = p;
				Input.touches[0] = new Touch { position = p, deltaPosition = p - last, phase = TouchPhase.Moved };
				last = p;
				Mouse(go, "OnMouseDrag");
				Engine.Frame();
			}
			Input.mouseHeld.Remove(0); Input.mouseUp.Add(0);
			Input.touches.Clear();
			Mouse(go, "OnMouseUp");
			Engine.Frame();
		}

		public static void Key(string name)
		{
			name = name.ToLowerInvariant();
			Input.keysHeld.Add(name); Input.keysDown.Add(name);
			if (name.Length == 1) Input.inputString = name;
			Engine.Frame();
			Input.keysHeld.Remove(name);
			Engine.Frame();
		}

		public static void HoldKey(string name, float seconds)
		{
			name = name.ToLowerInvariant();
			Input.keysHeld.Add(name); Input.keysDown.Add(name);
			Run(seconds);
			Input.keysHeld.Remove(name);
			Engine.Frame();
		}

		// presses the IMGUI button whose text holds these words; false when no such button was shown
		public static bool Press(string words)
		{
			GUI.pendingPress = words;
			GUI.pressTaken = false;
			Engine.Frame();
			bool taken = GUI.pressTaken;
			GUI.pendingPress = null;
			if (taken) Engine.Frame();
			return taken;
		}

		// typed keys: into IMGUI field n, and as the frame's Input.inputString for code that reads keys itself
		public static void Type(int field, string text)
		{
			GUI.typed[field] = text;
			Input.inputString = text;
			Engine.Frame();
		}

		public static void Slide(int slider, float value)
		{
			GUI.slid[slider] = value;
			Engine.Frame();
		}

		public static GameObject Find(string name)
		{
			return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy)
				?? Engine.SceneObjects().FirstOrDefault(g => g.name == name);
		}

		// the texts shown: text meshes and UI texts of active objects, and what the last IMGUI pass drew
		public static List<string> ScreenTexts()
		{
			List<string> texts = new List<string>();
			foreach (GameObject g in Engine.SceneObjects())
			{
				if (!g.activeInHierarchy) continue;
				TextMesh tm = g.GetComponent<TextMesh>();
				Renderer r = g.GetComponent<Renderer>();
				if (tm != null && (r == null || r.enabled) && !string.IsNullOrEmpty(tm.text)) texts.Add(g.name + ": " + GUI.Plain(tm.text));
				UnityEngine.UI.Text ui = g.GetComponent<UnityEngine.UI.Text>();
				if (ui != null && ui.enabled && !string.IsNullOrEmpty(ui.text)) texts.Add(g.name + ": " + GUI.Plain(ui.text));
			}
			texts.AddRange(GUI.lastShown);
			return texts;
		}

		public static bool ScreenShows(string words)
		{
			return ScreenTexts().Any(t => t.IndexOf(words, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		public static bool Logged(string words)
		{
			lock (Log) return Log.Any(e => e.message.Contains(words));
		}

		// a fresh start: no objects, no scenes loaded, game time from zero
		public static void Reset()
		{
			Engine.SceneUnloadingClear();
			Engine.Clear();
			Resources.Clear();
			Time.Reset();
			Input.Reset();
			GUI.lastShown.Clear();
			GUI.pendingPress = null;
			lock (Log) Log.Clear();
			OpenedURLs.Clear();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value; } }
		public Color color = Color.white;
	}
}

namespace UnityScript.Lang
{
	// UnityScript's parse functions: the number at the start of the text, 0 when there is none
	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(value ?? "", @"^\s*[-+]?\d+");
			return m.Success && int.TryParse(m.Value, out int i) ? i : 0;
		}
		public static float parseFloat(string value)
		{
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(value ?? "", @"^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?");
			return m.Success ? float.Parse(m.Value, System.Globalization.CultureInfo.InvariantCulture) : 0f;
		}
	}
}
