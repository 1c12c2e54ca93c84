// Stand-in for the Unity engine (not Unity's code): input that the host sets, and IMGUI that records what
// it shows and answers the host's button presses, typing and slider values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	/// <summary>
	/// KeyCode members here are numbered in plain sequence, so casting one to int gives other
	/// values than Unity's, where A is 97 and Return is 13.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
		Mouse0, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		public static string inputString { get; internal set; } = "";
		internal static readonly HashSet<int> mouseHeld = new HashSet<int>(), mouseUp = new HashSet<int>();
		internal static readonly HashSet<string> keysHeld = new HashSet<string>(), keysDown = new HashSet<string>();
		internal static readonly List<Touch> touches = new List<Touch>();

		internal static string KeyName(KeyCode key)
		{
			string n = key.ToString();
			if (n.StartsWith("Alpha")) return n.Substring(5);
			if (n.EndsWith("Arrow")) return n.Substring(0, n.Length - 5).ToLowerInvariant();
			if (n.StartsWith("Mouse")) return "mouse " + n.Substring(5);
			return n.ToLowerInvariant();
		}

		public static bool GetKey(string name) { return keysHeld.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(KeyName(key)); }
		public static bool GetMouseButton(int button) { return mouseHeld.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }
		/// <summary>
		/// Fire1 and Fire2 map only to mouse buttons 0 and 1 here; Unity's default input settings
		/// also bind Fire1 to left Control and Fire2 to left Alt.
		/// </summary>
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" ? mouseHeld.Contains(0) : buttonName == "Fire2" ? mouseHeld.Contains(1) : GetKey(buttonName); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void BeginFrame() { }
		internal static void EndFrame()
		{
			mouseUp.Clear(); keysDown.Clear();
			inputString = "";
			for (int i = 0; i < touches.Count; i++) { Touch t = touches[i]; t.deltaPosition = Vector2.zero; t.phase = TouchPhase.Stationary; touches[i] = t; }
		}
		internal static void Reset()
		{
			EndFrame(); mouseHeld.Clear(); keysHeld.Clear(); touches.Clear(); mousePosition = Vector3.zero;
		}
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	// the device's on-screen keyboard: the host types into it
	public class TouchScreenKeyboard
	{
		public string text;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
		{
			return new TouchScreenKeyboard { text = text };
		}
	}

	public class GUIStyle
	{
		public string name = "";
		public static implicit operator GUIStyle(string str) { return new GUIStyle { name = str }; }
	}

	public class GUISkin : ScriptableObject { }

	public class Event
	{
		/// <summary>
		/// Event.current is always this one object here, even outside OnGUI, where Unity gives
		/// null.
		/// </summary>
		public static Event current { get; } = new Event();
		public Vector2 mousePosition { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static int depth;

		internal static readonly List<string> shown = new List<string>(), lastShown = new List<string>();
		internal static string pendingPress;
		internal static bool pressTaken;
		internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
		internal static readonly Dictionary<int, float> slid = new Dictionary<int, float>();
		static int fieldIndex, sliderIndex;

		internal static void BeginPass() { shown.Clear(); fieldIndex = 0; sliderIndex = 0; depth = 0; }
		internal static void EndPass()
		{
			lastShown.Clear(); lastShown.AddRange(shown);
			typed.Clear(); slid.Clear();
		}

		internal static string Plain(string s) { return Regex.Replace(s ?? "", @"</?(b|i|size|color|material|quad)\b[^<>]*>", ""); }

		static void Show(string kind, string text) { if (!string.IsNullOrEmpty(Plain(text).Trim())) shown.Add(kind + Plain(text)); }

		/// <summary>
		/// Unlike Unity, which clicks by mouse inside the rect, a button here fires when the host's
		/// pending text occurs in its label, and only the first such button in a pass, since the
		/// press is then cleared.
		/// </summary>
		static bool Pressed(string text)
		{
			Show("[button] ", text);
			if (pendingPress == null) return false;
			string plain = Plain(text).ToLowerInvariant();
			if (plain.Length == 0 || !plain.Contains(pendingPress.ToLowerInvariant())) return false;
			pendingPress = null;
			pressTaken = true;
			return true;
		}

		public static void Label(Rect position, string text) { Show("", text); }
		public static void Label(Rect position, string text, GUIStyle style) { Show("", text); }
		public static void Label(Rect position, Texture image) { }
		public static void Label(Rect position, Texture image, GUIStyle style) { }
		public static void Box(Rect position, string text) { Show("", text); }
		public static void Box(Rect position, string text, GUIStyle style) { Show("", text); }
		public static bool Button(Rect position, string text) { return Pressed(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(text); }
		/// <summary>
		/// RepeatButton returns true once per host press here, where Unity returns true on every
		/// frame the button is held.
		/// </summary>
		public static bool RepeatButton(Rect position, string text) { return Pressed(text); }
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) { return Pressed(image != null ? image.name : ""); }

		static string Field(string text, string kind)
		{
			int n = fieldIndex++;
			string value = typed.TryGetValue(n, out string t) ? t : text;
			shown.Add("<" + kind + " " + n + ": " + (kind == "password" ? new string('*', (value ?? "").Length) : value) + ">");
			return value;
		}
		public static string TextField(Rect position, string text) { return Field(text, "field"); }
		public static string TextField(Rect position, string text, int maxLength) { string v = TextField(position, text); return v != null && v.Length > maxLength ? v.Substring(0, maxLength) : v; }
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength) { string v = Field(password, "password"); return v != null && v.Length > maxLength ? v.Substring(0, maxLength) : v; }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			int n = sliderIndex++;
			float v = slid.TryGetValue(n, out float s) ? Mathf.Clamp(s, Math.Min(leftValue, rightValue), Math.Max(leftValue, rightValue)) : value;
			shown.Add("<slider " + n + ": " + v + ">");
			return v;
		}

		public static void BeginGroup(Rect position, string text, GUIStyle style) { Show("", text); }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
	}
}
