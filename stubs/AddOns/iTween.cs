// Replacement for the iTween tweening add-on (written from the game's calls, not iTween's code):
// MoveTo, ScaleTo, RotateFrom and ValueTo over time with easing and loops, onupdate and
// oncomplete callbacks, and Stop. Each running tween is a component on the object it moves.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Scale, RotateFrom, Value }

	Kind kind;
	Hashtable args;
	object from, to;
	float duration, elapsed;
	bool local, backwards, stopped;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateFrom); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

	public static void Stop()
	{
		foreach (var t in Engine.behaviours.OfType<iTween>().ToList()) t.Kill();
	}

	public static void Stop(GameObject target)
	{
		foreach (var t in target.components.OfType<iTween>().ToList()) t.Kill();
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		// A new tween replaces one of the same kind already running on the object; as in iTween,
		// value tweens never do, so several can run on one object.
		if (kind != Kind.Value)
			foreach (var old in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList()) old.Kill();
		var tween = (iTween)target.AddComponent(typeof(iTween));
		tween.Setup(args, kind);
	}

	void Setup(Hashtable args, Kind kind)
	{
		this.args = args;
		this.kind = kind;
		duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1;
		local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Transform tf = transform;
		switch (kind)
		{
			case Kind.Move:
				from = local ? tf.localPosition : tf.position;
				to = Target((Vector3)from, "position");
				break;
			case Kind.Scale:
				from = tf.localScale;
				to = Target(tf.localScale, "scale");
				break;
			case Kind.RotateFrom:
				to = local ? tf.localEulerAngles : tf.eulerAngles;
				from = Target((Vector3)to, "rotation");
				Apply(0);
				break;
			case Kind.Value:
				from = args["from"];
				to = args["to"];
				break;
		}
	}

	// The end point: a whole vector under key, or the start with any of x, y, z replaced.
	Vector3 Target(Vector3 start, string key)
	{
		if (args.ContainsKey(key)) return (Vector3)args[key];
		if (args.ContainsKey("x")) start.x = System.Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) start.y = System.Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) start.z = System.Convert.ToSingle(args["z"]);
		return start;
	}

	void Kill()
	{
		stopped = true;
		enabled = false;
		Destroy(this);
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		Apply(backwards ? 1 - t : t);
		if (t < 1) return;
		string loop = args.ContainsKey("loopType") ? args["loopType"].ToString() : "none";
		if (loop == "loop" || loop == "pingPong")
		{
			elapsed = 0;
			if (loop == "pingPong") backwards = !backwards;
			return;
		}
		Kill();
		if (args.ContainsKey("oncomplete"))
		{
			var receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Apply(float t)
	{
		float e = Ease(args.ContainsKey("easeType") ? args["easeType"].ToString() : "easeOutExpo", t);
		Transform tf = transform;
		switch (kind)
		{
			case Kind.Move:
				Vector3 p = Mix((Vector3)from, (Vector3)to, e);
				if (local) tf.localPosition = p; else tf.position = p;
				break;
			case Kind.Scale:
				tf.localScale = Mix((Vector3)from, (Vector3)to, e);
				break;
			case Kind.RotateFrom:
				Vector3 r = Mix((Vector3)from, (Vector3)to, e);
				if (local) tf.localEulerAngles = r; else tf.eulerAngles = r;
				break;
			case Kind.Value:
				if (args.ContainsKey("onupdate"))
				{
					var receiver = args.ContainsKey("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
					receiver.SendMessage((string)args["onupdate"], Value(e), SendMessageOptions.DontRequireReceiver);
				}
				break;
		}
	}

	object Value(float e)
	{
		if (from is Color c) return (Color)Vector4.Lerp(c, (Color)to, e);
		if (from is Vector3 v) return Mix(v, (Vector3)to, e);
		float a = System.Convert.ToSingle(from);
		return a + (System.Convert.ToSingle(to) - a) * e;
	}

	// Unclamped, so overshooting eases such as easeOutBack go past the end and settle back.
	static Vector3 Mix(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

	static float Ease(string name, float t)
	{
		const float s = 1.70158f;
		switch (name)
		{
			case "linear": return t;
			case "easeInSine": return 1 - Mathf.Sin((1 - t) * Mathf.PI / 2);
			case "easeOutSine": return Mathf.Sin(t * Mathf.PI / 2);
			case "easeOutBack": t -= 1; return t * t * ((s + 1) * t + s) + 1;
			default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		}
	}
}
