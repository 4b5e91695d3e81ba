// Stand-in for Unity's Time, Input, Screen, Application and PlayerPrefs (not Unity's code).
// Input, screen and platform are fed by the host; PlayerPrefs are kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static float scale = 1;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
	}

	public enum KeyCode
	{
		None = 0, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
		internal static Touch[] frameTouches = new Touch[0];
		internal static bool reset;

		public static bool GetKey(KeyCode key) { return !reset && held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return !reset && held.Contains(key) && !last.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !reset && !held.Contains(key) && last.Contains(key); }
		// The arrow keys give -1, 0 or 1.
		public static float GetAxis(string axisName)
		{
			if (reset) return 0;
			if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
			if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
			// Any other axis name gives 0 in this stub, while Unity throws for an axis that is not
			// set up in its input manager.
			return 0;
		}
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch[] touches { get { return frameTouches.ToArray(); } }
		public static void ResetInputAxes() { reset = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// These stay at 1024 by 768 unless the host sets them, while Unity reports the real size
		/// of the window.
		/// </summary>
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, NaCl = 12, LinuxPlayer = 13, FlashPlayer = 15, WP8Player = 20
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate;
		public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name, true); }
		public static void Quit() { Host.QuitRequested = true; }
	}

	// Saved prefs live in one file (Host.PrefsPath), so they survive a restart of the game.
	public static class PlayerPrefs
	{
		/// <summary>
		/// Only int prefs exist in this stub, while Unity's PlayerPrefs also hold floats and
		/// strings.
		/// </summary>
		static Dictionary<string, int> ints;

		static Dictionary<string, int> Data()
		{
			if (ints != null) return ints;
			ints = new Dictionary<string, int>();
			if (Host.PrefsPath != null && File.Exists(Host.PrefsPath))
				foreach (var line in File.ReadAllLines(Host.PrefsPath))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0) ints[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
				}
			return ints;
		}
		internal static void Forget() { ints = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Data().TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Data()[key] = value; }
		public static void DeleteAll() { Data().Clear(); }
		public static void Save()
		{
			if (Host.PrefsPath != null) File.WriteAllLines(Host.PrefsPath, Data().Select(kv => kv.Key + "=" + kv.Value));
		}
	}
}
