/*
 * Pulses the echoRGBA shader value from 0.5 up to 4 over time seconds. The done callback restarts
 * the same animation, so it loops until a forced stop.
 */
using UnityEngine;


[System.Serializable]
public class PulseGlow : EchoGameObject {

	public float time = 1;
	private EchoFXEvent efx;

void Start () {
	efx = EchoFXEvent.Animate_echoRGBA(this, new Vector4(.5f, .5f, .5f, .5f), new Vector4(4,4,4,4), time);
	efx.AddFilter(EchoFilter.Animation,.5f,1f,0f);
	efx.SetEventDone(RepeatGlow);
}
	/// <summary>
	/// When forcestop is false, the animation is rebuilt and re-registered. When it is true, the
	/// value animates from its current level to 1 over 0.2 seconds with no callback, which ends the
	/// loop.
	/// </summary>
	public void RepeatGlow (bool forcestop) {
		if(!forcestop){
			efx = EchoFXEvent.Animate_echoRGBA(this, new Vector4(.5f, .5f, .5f, .5f), new Vector4(4,4,4,4), time);
			efx.AddFilter(EchoFilter.Animation,.5f,1f,0f);
			efx.SetEventDone(RepeatGlow);
		}else
			efx = EchoFXEvent.Animate_echoRGBA(this, ShaderGet_echoRGBA(), new Vector4(1,1,1,1), .2f);
	}
}
