// Stand-in for the Unity engine (host): Input (fed by Host), KeyCode, touches, Physics raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, LeftCommand = 310, RightCommand = 309,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<KeyValuePair<KeyCode, bool>> queue = new List<KeyValuePair<KeyCode, bool>>();

		internal static void Queue(KeyCode key, bool pressed) { queue.Add(new KeyValuePair<KeyCode, bool>(key, pressed)); }
		// Start of a frame: apply queued presses/releases; a second change of the same key waits a frame.
		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			int n = 0;
			for (; n < queue.Count; n++)
			{
				KeyCode k = queue[n].Key;
				if (down.Contains(k) || up.Contains(k)) break;
				if (queue[n].Value) { if (held.Add(k)) down.Add(k); }
				else if (held.Remove(k)) up.Add(k);
			}
			queue.RemoveRange(0, n);
		}
		internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); queue.Clear(); }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }

		// The default input manager's buttons (the scripts use only Fire1).
		static KeyCode[] Button(string name)
		{
			if (name == "Fire1") return new[] { KeyCode.Mouse0, KeyCode.LeftControl };
			// Unity's default input manager also defines buttons such as Fire2, Jump, Submit and
			// Cancel. Here every name but Fire1 throws as if it were not set up.
			throw new ArgumentException("Input Button " + name + " is not setup.");
		}
		public static bool GetButton(string name) { return Array.Exists(Button(name), held.Contains); }
		public static bool GetButtonDown(string name) { return Array.Exists(Button(name), down.Contains); }
		public static bool GetButtonUp(string name) { return Array.Exists(Button(name), up.Contains); }

		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		/// <summary>
		/// In this stub touchCount is always 0 and GetTouch always throws, even on a touch device
		/// where Unity would report touches.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		// Built-in layers as in Unity; a new user layer name gets the next free number from 8.
		public static int NameToLayer(string name)
		{
			if (string.IsNullOrEmpty(name)) return -1;
			int i = names.IndexOf(name);
			// Unity returns -1 for a layer name that is not set up, instead of adding it.
			if (i < 0 && names.Count < 32) { names.Add(name); i = names.Count - 1; }
			return i;
		}
	}

	// The only thing a ray can hit is the object the host points at (Host.pointed).
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			// The ray's origin, its direction and the distance are ignored. Unity tests colliders
			// along the ray within the distance.
			GameObject g = Host.pointed;
			Collider c = g != null && g.activeInHierarchy ? g.GetComponent<Collider>() : null;
			if (c == null || !c.enabled || (layerMask & (1 << g.layer)) == 0) return false;
			hit.collider = c;
			return true;
		}
	}
}
