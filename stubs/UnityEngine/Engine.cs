// Stand-in for the Unity engine (not rebuilt): its static services (time, input, screen,
// application, physics layers, prefs, log, leaderboard), with Unity's names and signatures.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double time_, levelStart;
		public static float timeScale = 1;
		public static float deltaTime { get { return timeScale / 60f; } }
		public static float timeSinceLevelLoad { get { return (float)(time_ - levelStart); } }
		public static float realtimeSinceStartup { get { return EngineHost.frameCount / 60f; } }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		internal static bool mouseHeld, mouseNow, mouseBefore;
		internal static Vector3 mouseHeldAt;
		public static Vector3 mousePosition { get; internal set; }

		// Called at the start of each frame: what the host gave is seen from now on.
		internal static void Update() {
			before = now;
			now = new HashSet<KeyCode>(held);
			mouseBefore = mouseNow;
			mouseNow = mouseHeld;
			mousePosition = mouseHeldAt;
		}

		public static bool GetKey(KeyCode key) { return now.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return before.Contains(key) && !now.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseNow; }
		public static bool GetMouseButtonDown(int button) { return mouseNow && !mouseBefore; }
		public static bool GetMouseButtonUp(int button) { return !mouseNow && mouseBefore; }

		public static float GetAxis(string axisName) {
			bool h = axisName == "Horizontal";
			return (GetKey(h ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0) - (GetKey(h ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0);
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage { get; internal set; }
		internal static string levelToLoad;
		internal static bool quit;
		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void Quit() { quit = true; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message) { System.Console.Error.WriteLine(message); }
	}

	public static class Physics
	{
		internal static HashSet<int> ignored = new HashSet<int>();
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
			foreach (int key in new[] { layer1 * 32 + layer2, layer2 * 32 + layer1 }) {
				if (ignore) ignored.Add(key); else ignored.Remove(key);
			}
		}
		internal static bool Collides(int layer1, int layer2) { return !ignored.Contains(layer1 * 32 + layer2); }
	}

	// Kept in the file that the host names, written on each change.
	public static class PlayerPrefs
	{
		internal static string file;
		internal static Dictionary<string, string> values = new Dictionary<string, string>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) {
			values[key] = value;
			if (file != null) System.IO.File.WriteAllText(file, System.Text.Json.JsonSerializer.Serialize(values));
		}
	}

	// Stands in for the Game Center / Google Play Games leaderboard service.
	public static class Social
	{
		public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard shown"); }
	}
}
