// The start (the host's part, not the game's code): does what Unity's player would do. It registers a builder
// for each scene, points the game at the game-server stand-in on this machine, loads "0_BOOT", runs frames,
// and reads typed commands, one a line, printing the log and the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	static int logShown;

	public static void Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data") UnityHost.PersistentDataPath = args[i + 1];
		Scenes.Register();
		UnityHost.SceneUnloading += scene => Print(false);
		persistence.instance.SetGameServer("local");
		UnityHost.LoadScene("0_BOOT");
		UnityHost.Run(1f);
		Print(false);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (line == "quit") break;
			Print(Execute(line));
		}
	}

	static System.Collections.Generic.List<string> lastScreen = new System.Collections.Generic.List<string>();

	// the log since the last print, then the screen: all of it, or what is new on it
	static void Print(bool screen)
	{
		lock (UnityHost.Log)
		{
			for (; logShown < UnityHost.Log.Count; logShown++)
			{
				string entry = UnityHost.Log[logShown].ToString();
				Console.WriteLine("  log: " + (entry.Length > 400 ? entry.Substring(0, 400) + " ..." : entry));
			}
		}
		System.Collections.Generic.List<string> texts = UnityHost.ScreenTexts();
		Console.WriteLine("  screen [" + UnityHost.CurrentScene + "]" + (screen ? ":" : ", new:"));
		foreach (string t in texts)
			if (screen || !lastScreen.Contains(t)) Console.WriteLine("    " + t.Replace("\n", " | "));
		lastScreen = texts;
	}

	static GameObject Named(string name)
	{
		GameObject go = UnityHost.Find(name);
		if (go == null) Console.WriteLine("  no object named " + name);
		return go;
	}

	// true when the whole screen is asked for
	static bool Execute(string line)
	{
		string[] p = line.Split(' ');
		try
		{
			switch (p[0])
			{
				case "click":
					if (Named(p[1]) is GameObject c) UnityHost.Click(c);
					break;
				case "drag":
					if (Named(p[1]) is GameObject d)
						UnityHost.Drag(d, float.Parse(p[2]), float.Parse(p[3]), float.Parse(p[4]));
					break;
				case "press":
					if (!UnityHost.Press(line.Substring(6))) Console.WriteLine("  no button shows: " + line.Substring(6));
					break;
				case "type":
					UnityHost.Type(int.Parse(p[1]), string.Join(" ", p.Skip(2)));
					break;
				case "slide":
					UnityHost.Slide(int.Parse(p[1]), float.Parse(p[2]));
					break;
				case "key":
					if (p.Length > 2) UnityHost.HoldKey(p[1], float.Parse(p[2]));
					else UnityHost.Key(p[1]);
					break;
				case "send":
					if (Named(p[1]) is GameObject s)
					{
						if (p.Length > 3) s.SendMessage(p[2], string.Join(" ", p.Skip(3)));
						else s.SendMessage(p[2]);
						UnityHost.Frame();
					}
					break;
				case "set":
					if (Named(p[1]) is GameObject o) Set(o, p[2], p[3], string.Join(" ", p.Skip(4)));
					UnityHost.Frame();
					break;
				case "call":
					if (Named(p[1]) is GameObject t) Call(t, p[2], p[3], p.Skip(4).ToArray());
					UnityHost.Frame();
					break;
				case "wait":
					UnityHost.Run(float.Parse(p[1]));
					break;
				case "load":
					UnityHost.LoadScene(p[1]);
					UnityHost.Frame();
					break;
				case "screen":
					return true;
				case "show":
					if (Named(line.Substring(5)) is GameObject w)
						Console.WriteLine("  " + w.name + (w.activeInHierarchy ? "" : " (inactive)") + " at " + w.transform.position + ", turned " + w.transform.eulerAngles
							+ (w.GetComponent<Camera>() is Camera cam ? ", field of view " + cam.fieldOfView : "") + ", scale " + w.transform.localScale);
					break;
				default:
					Console.WriteLine("  commands: click NAME | drag NAME DX DY SECONDS | press WORDS | type N TEXT | slide N VALUE | key NAME [SECONDS] | send NAME METHOD [ARG] | set NAME COMPONENT FIELD VALUE | call NAME COMPONENT METHOD [ARGS] | wait SECONDS | load SCENE | screen | show NAME | quit");
					break;
			}
		}
		catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is InvalidCastException || ex is ArgumentException || ex is System.IO.IOException)
		{
			Console.WriteLine("  bad command: " + ex.Message);
		}
		return false;
	}

	// what a clip's curve would set: a field or property of a component
	static void Set(GameObject go, string component, string field, string value)
	{
		Component c = go.GetComponent(component);
		if (c == null) { Console.WriteLine("  " + go.name + " has no " + component); return; }
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		FieldInfo f = c.GetType().GetField(field, all);
		PropertyInfo pr = f == null ? c.GetType().GetProperty(field, all) : null;
		Type t = f != null ? f.FieldType : pr?.PropertyType;
		if (t == null) { Console.WriteLine("  " + component + " has no " + field); return; }
		// a text asset is a file's text, as a file dropped on the component's slot
		object v = t == typeof(TextAsset) ? new TextAsset(System.IO.File.ReadAllText(value)) { name = System.IO.Path.GetFileNameWithoutExtension(value) }
			: t.IsEnum ? Enum.Parse(t, value) : Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
		if (f != null) f.SetValue(c, v); else pr.SetValue(c, v);
	}

	// what a scene's trigger that the project lacks would call: a component's method with these arguments
	static void Call(GameObject go, string component, string method, string[] args)
	{
		if (!(go.GetComponent(component) is MonoBehaviour c)) { Console.WriteLine("  " + go.name + " has no " + component); return; }
		MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
		if (m == null) { Console.WriteLine("  " + component + " has no " + method + " of " + args.Length + " arguments"); return; }
		object[] values = m.GetParameters().Select((pa, i) => Convert.ChangeType(args[i], pa.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		try { if (m.Invoke(c, values) is System.Collections.IEnumerator e) c.StartCoroutine(e); }
		catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
	}
}
