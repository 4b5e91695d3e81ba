// Runs the game as the play program does: the same scenes, frames of 1/60 s, keys, taps and hits,
// with each test's saved prefs in its own file.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();

	protected GameTest() { Host.Output = _ => { }; }

	public void Dispose() { File.Delete(prefs); }

	// Boots to the title with these saved prefs ("key=value" lines), waiting for the menu to open.
	protected void Boot(string saved = "", bool mobile = false)
	{
		File.WriteAllText(prefs, saved.Replace(' ', '\n'));
		Play.Boot(prefs, mobile);
		Play.Wait(3);
	}

	// Boots with the tutorial played and starts a run from the title's Play button.
	protected void StartRun(string saved = "")
	{
		Boot("TutPlayed=1 " + saved);
		Play.Tap("Menu_Main/Buttons/ButPlay");
		Play.Wait(3);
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
