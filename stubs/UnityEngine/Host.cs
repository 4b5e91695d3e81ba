// Host API of the engine stand-in (not part of Unity): what the Unity player itself would do.
// The play program and the tests use it to register and load scenes, run frames, feed input,
// deliver collisions, and set the platform, layers and saved-prefs file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> Output = Console.WriteLine;
		public static readonly List<string> Errors = new List<string>();
		public static string PrefsPath;
		public static bool QuitRequested;

		public static void Log(string message) { Output(message); }
		public static void Error(string message) { Errors.Add(message); Output("Error: " + message); }

		// Starts afresh, as a new run of the game would: no objects, time 0, default input, and the
		// static fields of the given assemblies back to their initial values.
		public static void Reset(int seed, params Assembly[] statics)
		{
			foreach (var g in Engine.live().ToList()) g.destroyed = true;
			Engine.objects.Clear(); Engine.behaviours.Clear(); Engine.coroutines.Clear(); Engine.invokes.Clear();
			Engine.destroyQueue.Clear(); Engine.loadQueue.Clear(); Engine.scenes.Clear();
			Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0; Time.scale = 1;
			Input.held.Clear(); Input.last.Clear(); Input.frameTouches = new Touch[0];
			Physics.ignored.Clear();
			AudioListener.volume = 1;
			RenderSettings.ambientLight = RenderSettings.fogColor = new Color();
			Application.platform = RuntimePlatform.LinuxPlayer;
			Random.rng = new System.Random(seed);
			PlayerPrefs.Forget();
			QuitRequested = false;
			Errors.Clear();
			foreach (var a in statics)
			{
				if (!initial.ContainsKey(a)) initial[a] = Statics(a).Select(f => (f, Copy(f.GetValue(null)))).ToList();
				foreach (var (f, v) in initial[a]) f.SetValue(null, Copy(v));
			}
		}

		// Initial values are read before the game first runs; reading a field runs its type's initializer.
		static readonly Dictionary<Assembly, List<(FieldInfo, object)>> initial = new Dictionary<Assembly, List<(FieldInfo, object)>>();
		static IEnumerable<FieldInfo> Statics(Assembly a)
		{
			return a.GetTypes().Where(t => !t.IsGenericTypeDefinition)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly);
		}
		static object Copy(object v) { return v is Array a ? a.Clone() : v; }

		public static void SetLayers(params string[] names) { Array.Clear(Engine.layers); names.CopyTo(Engine.layers, 0); }
		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
		public static void LoadScene(string name) { Engine.Load(name, false); }

		// One frame of dt seconds: Start, Update, invokes, coroutines, LateUpdate, then destroys and loads.
		public static void Frame(float dt) { Engine.Frame(dt); }

		public static void SetKey(KeyCode key, bool down) { if (down) Input.held.Add(key); else Input.held.Remove(key); }
		public static void SetTouches(params Touch[] touches) { Input.frameTouches = touches; }

		// Physics reports that a touched b: OnCollisionEnter and OnTriggerEnter go to a's behaviours,
		// unless their layers ignore each other.
		public static void Hit(GameObject a, GameObject b)
		{
			if (Physics.GetIgnoreLayerCollision(a.layer, b.layer)) return;
			var col = b.GetComponent<Collider>();
			// As in Unity, disabled behaviours get these too.
			foreach (var mb in a.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.destroyed || !mb.awoken || !a.activeInHierarchy) continue;
				Engine.SendTo(mb, "OnCollisionEnter", new Collision { collider = col, gameObject = b });
				Engine.SendTo(mb, "OnTriggerEnter", col);
			}
		}

		// Ends the run as the player would on quit: saved prefs are written.
		public static void Shutdown() { PlayerPrefs.Save(); }
	}
}
