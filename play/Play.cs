// The play program: does the Unity player's part (loads the first scene, runs frames of 1/60 s,
// feeds input) and reads commands one a line from standard input or a file:
//   wait S | key K [S] | tap PATH | touch X Y [S] | swipe up|down | hit PATH OTHER | show | quit
// Options: --mobile (touch platform), --prefs FILE (saved progress, default play.prefs).
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Play
{
	public const float Dt = 1 / 60f;

	// Starts the game as a fresh run would: first scene Scene_Preload, which loads Scene_Game; on
	// the touch platform Scene_Disclaimer, which loads it on the first touch.
	public static void Boot(string prefsPath, bool mobile = false, int seed = 1)
	{
		Host.Reset(seed, typeof(Director).Assembly);
		Host.PrefsPath = prefsPath;
		Host.SetPlatform(mobile ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer);
		Scenes.Register();
		Host.LoadScene(mobile ? "Scene_Disclaimer" : "Scene_Preload");
	}

	public static void Wait(float seconds)
	{
		for (int i = 0, n = (int)Math.Round(seconds / Dt); i < n && !Host.QuitRequested; i++) Host.Frame(Dt);
	}

	public static void Key(KeyCode key, float seconds = Dt)
	{
		Host.SetKey(key, true);
		Wait(Math.Max(seconds, Dt));
		Host.SetKey(key, false);
		Host.Frame(Dt);
	}

	// A touch on the button (placed on the screen's upper right, away from the swipe and shoot
	// areas), and what Menu.MobilePress does once its raycast hits it: press, release, leave.
	public static void Tap(string path)
	{
		var go = GameObject.Find(path);
		var button = go == null ? null : go.GetComponent<ButtonMouse>();
		if (button == null) Host.Log("no button at " + path);
		else { button.Press(); button.Pressed(); button.Out(); }
		TouchFrame(Screen.width * 0.75f, Screen.height * 0.75f, TouchPhase.Ended);
		Host.SetTouches();
	}

	// One frame with a finger at screen pixel (x, y) in the given phase.
	static void TouchFrame(float x, float y, TouchPhase phase)
	{
		Host.SetTouches(new Touch { position = new Vector2(x, y), phase = phase });
		Host.Frame(Dt);
	}

	// A finger held at screen pixel (x, y) for the given seconds: Began, Stationary, Ended on the last frame.
	public static void Touch(float x, float y, float seconds = Dt)
	{
		for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / Dt)); i < n; i++)
			TouchFrame(x, y, i == 0 ? TouchPhase.Began : i == n - 1 ? TouchPhase.Ended : TouchPhase.Stationary);
		Host.SetTouches();
	}

	// A touch at screen x, mid height, that moves dy pixels on the next frame and ends.
	public static void Swipe(float x, float dy)
	{
		float y = Screen.height / 2;
		TouchFrame(x, y, TouchPhase.Began);
		TouchFrame(x, y + dy, TouchPhase.Moved);
		TouchFrame(x, y + dy, TouchPhase.Ended);
		Host.SetTouches();
	}

	// Active objects at a path ("A/B" below any A, "/A" a root only).
	static GameObject[] All(string path)
	{
		string p = path.Trim('/');
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>()
			.Where(g => PathOf(g.transform) == p || !path.StartsWith("/") && PathOf(g.transform).EndsWith("/" + p)).ToArray();
	}

	// Physics reports a contact between the nearest pair of objects at the two paths.
	public static void Hit(string path, string other)
	{
		var pair = (from a in All(path) from b in All(other) where a != b
			orderby (a.transform.position - b.transform.position).sqrMagnitude select new[] { a, b }).FirstOrDefault();
		if (pair == null) { Host.Log("nothing at " + path + " and " + other); return; }
		Host.Hit(pair[0], pair[1]);
		Host.Frame(Dt);
	}

	public static string Show()
	{
		var text = new StringBuilder();
		var menus = new[] { Menus.mainMenu, Menus.optionsMenu, Menus.regenMenu, Menus.gameOver, Menus.upgrades };
		text.AppendLine("menus: " + string.Join(" ", menus.Where(m => m != null && m.gameObject.activeInHierarchy && m.enabled).Select(m => m.name)));
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			text.AppendLine(PathOf(t.transform) + ": " + t.text);
		if (Player.tf != null)
			text.AppendLine(string.Format("player: z {0:F1} lane {1} speed {2:F1} {3}", Player.tf.position.z, Director.playerScript.shiftNum, Player.speedX,
				Player.dead ? "dead" : Director.paused ? "paused" : Director.playerScript.enabled ? "flying" : "waiting"));
		text.AppendLine("run coins: " + Coins.coins + "  saved coins: " + PlayerPrefs.GetInt("Coins") + "  saved gems: " + PlayerPrefs.GetInt("Gems"));
		return text.ToString();
	}

	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	public static void Command(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		switch (w[0])
		{
			case "wait": Wait(float.Parse(w[1])); break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w.Length > 2 ? float.Parse(w[2]) : Dt); break;
			case "tap": Tap(w[1]); break;
			case "touch": Touch(float.Parse(w[1]), float.Parse(w[2]), w.Length > 3 ? float.Parse(w[3]) : Dt); break;
			case "swipe": Swipe(Screen.width * 0.75f, w[1] == "up" ? 40 : w[1] == "down" ? -40 : throw new FormatException()); break;
			case "hit": Hit(w[1], w[2]); break;
			case "show": Console.Write(Show()); break;
			case "quit": Host.QuitRequested = true; break;
			default: Console.WriteLine("commands: wait S | key K [S] | tap PATH | touch X Y [S] | swipe up|down | hit PATH OTHER | show | quit"); break;
		}
	}

	public static int Main(string[] args)
	{
		string prefs = "play.prefs", script = null;
		bool mobile = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--mobile") mobile = true;
			else if (args[i] == "--prefs") prefs = args[++i];
			else script = args[i];
		}
		Boot(prefs, mobile);
		Wait(Dt);
		TextReader input = script == null ? Console.In : new StreamReader(script);
		string line;
		while (!Host.QuitRequested && (line = input.ReadLine()) != null)
		{
			try { Command(line); }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { Console.WriteLine("bad command: " + line); }
		}
		Host.Shutdown();
		return 0;
	}
}
