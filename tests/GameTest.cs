// Runs the game as the play program does: the same scenes, frames of 1/60 s, keys, taps and hits,
// with each test's saved prefs in its own file.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();

	protected GameTest() { Host.Output = _ => { }; }

	public void Dispose() { File.Delete(prefs); }

	// Writes saved prefs: "key=value" entries separated by spaces; keys may hold spaces ("UP Power=5").
	protected void Save(string saved) { File.WriteAllText(prefs, Regex.Replace(saved, @"(=\S*)\s+", "$1\n")); }

	// Boots to the title with these saved prefs, waiting for the menu to open; on the touch
	// platform the first touch passes the disclaimer.
	protected void Boot(string saved = "", bool mobile = false, int seed = 1)
	{
		Save(saved);
		Play.Boot(prefs, mobile, seed);
		Play.Wait(3);
		if (mobile) { Play.Tap("Disclaimer"); Play.Wait(3); }
	}

	// Boots with the tutorial played and starts a run from the title's Play button.
	protected void StartRun(string saved = "", bool mobile = false, int seed = 1)
	{
		Boot("TutPlayed=1 " + saved, mobile, seed);
		Play.Tap("Menu_Main/Buttons/ButPlay");
		Play.Wait(3);
	}

	// Runs frames of 1/60 s until the condition holds, for at most the given seconds.
	protected static bool Until(Func<bool> done, float seconds = 60)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++) Host.Frame(Play.Dt);
		return done();
	}
	protected static GameObject Go(string path) { return GameObject.Find(path); }
	// A child of an active object, active or not: "Root/Child/...".
	protected static GameObject Child(string path)
	{
		int slash = path.IndexOf('/');
		return GameObject.Find(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1)).gameObject;
	}
	protected static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
	protected static string Text(string path) { return Get<TextMesh>(path).text; }
	protected static int Saved(string key) { return PlayerPrefs.GetInt(key); }
}
