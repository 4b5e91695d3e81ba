// Replacement for the Mathfx maths add-on (written from its caller, AniMove): sinusoidal easing.
using UnityEngine;

public static class Mathfx
{
	// Eases out along a quarter sine wave: fast at the start, slowing into the end value.
	public static float Sinerp(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, Mathf.Sin(value * Mathf.PI * 0.5f));
	}
}
