// Stand-in for the Unity engine (not rebuilt): the host-facing side that Unity's player keeps to
// itself: the scene registry, the frame loop, input, the screen, the language and the prefs file.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Invocation { public double due; public MonoBehaviour target; public string method; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		static HashSet<KeyValuePair<BoxCollider, BoxCollider>> contacts = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();
		static bool building;
		public static int frameCount { get; private set; }

		public static IEnumerable<GameObject> Objects { get { return objects; } }
		public static bool QuitRequested { get { return Application.quit; } }

		public static void RegisterScene(string name, System.Action build) { scenes[name] = build; }

		// A fresh start: a new run of the player with this prefs file, language and screen.
		public static void Start(string scene, string prefsFile, SystemLanguage language, int width, int height) {
			PlayerPrefs.file = prefsFile;
			PlayerPrefs.values = prefsFile != null && System.IO.File.Exists(prefsFile)
				? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(prefsFile))
				: new Dictionary<string, string>();
			Application.systemLanguage = language;
			Application.quit = false;
			Screen.width = width;
			Screen.height = height;
			Time.timeScale = 1;
			Time.time_ = 0;
			frameCount = 0;
			Random.Source = new System.Random(1);
			Input.held.Clear();
			Input.now.Clear();
			Input.mouseHeld = Input.mouseNow = false;
			LoadLevel(scene);
		}

		// Destroys the scene and builds the named one; Awake then runs in creation order.
		public static void LoadLevel(string name) {
			foreach (GameObject o in objects.ToArray()) Object.DestroyImmediate(o);
			invokes.Clear();
			contacts.Clear();
			building = true;
			scenes[name]();
			building = false;
			Time.levelStart = Time.time_;
			Awake(behaviours.ToArray());
		}

		// A prefab is an asset: it takes no part in the frame loop.
		public static GameObject Prefab(GameObject root) {
			foreach (Transform t in root.GetComponentsInChildren<Transform>()) Unregister(t.gameObject);
			return root;
		}

		internal static void Register(GameObject o) { objects.Add(o); }
		internal static void Register(MonoBehaviour b) { behaviours.Add(b); }
		internal static void Unregister(GameObject o) {
			objects.Remove(o);
			behaviours.RemoveAll(b => b.gameObject == o);
		}

		internal static void Awake(IEnumerable<MonoBehaviour> list) {
			if (building) return;
			foreach (MonoBehaviour b in list.ToArray()) {
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					b.Call("Awake");
				}
			}
		}

		// Enabled, awoken behaviours on active objects, looked at one by one as the loop reaches them.
		static IEnumerable<MonoBehaviour> Live() {
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (!b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy) yield return b;
			}
		}

		public static void SetKey(KeyCode key, bool down) {
			if (down) Input.held.Add(key); else Input.held.Remove(key);
		}

		public static void SetMouse(bool down, Vector3 position) {
			Input.mouseHeld = down;
			Input.mouseHeldAt = position;
		}

		public static void SetMouse(bool down) { Input.mouseHeld = down; }

		// One frame of 1/60 s.
		public static void Frame() {
			frameCount++;
			Time.time_ += Time.deltaTime;
			Input.Update();
			Triggers();
			foreach (MonoBehaviour b in Live()) {
				if (!b.started) {
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (MonoBehaviour b in Live()) {
				if (b.started) b.Call("Update");
			}
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				foreach (Coroutine c in b.coroutines.ToArray()) {
					if (c.Due) c.Step();
				}
				b.coroutines.RemoveAll(c => c.done);
			}
			foreach (Invocation i in invokes.ToArray()) {
				if (i.due <= Time.time_) {
					invokes.Remove(i);
					if (i.target) i.target.Call(i.method);
				}
			}
			foreach (MonoBehaviour b in Live()) {
				if (b.started) b.Call("LateUpdate");
			}
			if (Application.levelToLoad != null) {
				string level = Application.levelToLoad;
				Application.levelToLoad = null;
				LoadLevel(level);
			}
		}

		// OnTriggerEnter goes to both objects on the first frame two boxes of colliding layers overlap.
		static void Triggers() {
			List<BoxCollider> boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();
			var entered = new List<KeyValuePair<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					var pair = new KeyValuePair<BoxCollider, BoxCollider>(boxes[i], boxes[j]);
					if (Physics.Collides(boxes[i].gameObject.layer, boxes[j].gameObject.layer) && boxes[i].Overlaps(boxes[j])) {
						now.Add(pair);
						if (!contacts.Contains(pair)) entered.Add(pair);
					}
				}
			}
			contacts = now;
			foreach (var pair in entered) {
				pair.Key.gameObject.SendMessage("OnTriggerEnter", pair.Value, SendMessageOptions.DontRequireReceiver);
				pair.Value.gameObject.SendMessage("OnTriggerEnter", pair.Key, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
