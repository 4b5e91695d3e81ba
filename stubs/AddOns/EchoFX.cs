// Replacement for the Echo shader FX add-on (written from its caller, PulseGlow): an object whose
// _echoRGBA shader colour can be animated over time, with a callback when the animation ends.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum EchoFilter { Animation }

public class EchoGameObject : MonoBehaviour
{
	internal readonly List<EchoFXEvent> events = new List<EchoFXEvent>();

	public Vector4 ShaderGet_echoRGBA() { return renderer.material.GetVector("_echoRGBA"); }

	// Runs while the object is active; an animation waits while it is hidden.
	void Update()
	{
		foreach (var e in events.ToArray()) e.Advance(this);
	}
}

public class EchoFXEvent
{
	Vector4 from, to;
	float time, elapsed;
	Action<bool> done;
	readonly List<(EchoFilter, float, float, float)> filters = new List<(EchoFilter, float, float, float)>();

	public static EchoFXEvent Animate_echoRGBA(EchoGameObject target, Vector4 from, Vector4 to, float time)
	{
		var e = new EchoFXEvent { from = from, to = to, time = time };
		target.events.Clear();
		target.events.Add(e);
		target.renderer.material.SetVector("_echoRGBA", from);
		return e;
	}

	// Filters shape how the effect is drawn; nothing is drawn here, so they are only kept.
	public void AddFilter(EchoFilter filter, float a, float b, float c) { filters.Add((filter, a, b, c)); }

	public void SetEventDone(Action<bool> callback) { done = callback; }

	internal void Advance(EchoGameObject target)
	{
		elapsed += Time.deltaTime;
		target.renderer.material.SetVector("_echoRGBA", Vector4.Lerp(from, to, time > 0 ? elapsed / time : 1));
		if (elapsed < time) return;
		target.events.Remove(this);
		if (done != null) done(false);
	}
}
