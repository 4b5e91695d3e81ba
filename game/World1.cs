/*
 * First world, with pulsing colors. Setup fades the ambient light to ambColor, while InstantReset
 * applies it at once and sets the current environment to caveEnv1. Update derives two 0–1 values
 * from the ts and tl timers each frame, and PulseAmb uses lerp to swing the fog, fog plate and
 * camera background between fogStart and fogEnd.
 */
using UnityEngine;

[System.Serializable]
public class World1 : World{
	public Color ambStart = Color.red;
	public Color ambEnd = Color.green;
	public Color fogStart = Color.red;
	public Color fogEnd = Color.green;
	[System.NonSerialized] public static float lerp;
	[System.NonSerialized] public static float lightRot;
	private float duration = 1.0f;
	private Color curAmb;
	private Color curFog;
	private float ts; 
	private float tl;
	private float dirS = 1.0f;
	private float dirL = 1.0f;
	private float masterTime = 1.0f;
	
	public void Awake(){
		mainCamera =  GameObject.Find("CameraGame").camera;
	}
	
	public override void InstantReset(){
		Worlds.DisableAllWorlds();
		Player.curEnv = Caves.caveEnv1;
		enabled = true;
		RenderSettings.ambientLight = ambColor;
		mainCamera.clearFlags = CameraClearFlags.SolidColor;
			// The background takes whatever fog color is current at the moment of the reset.
			mainCamera.backgroundColor = RenderSettings.fogColor;
		lightRot = 0;
		lerp = 0;
		curAmb = ambStart;
		curFog = fogStart;
		// InstantReset also zeroes the working colors' alpha, which Setup does not do.
		curAmb.a = 0;
		curFog.a = 0;
		dirL = 1.0f;
		dirS = 1.0f;
		ts = 0;
		tl = 0;
		EchoLights.SetWorld1();
	}
	
	public override void Setup(){
		Worlds.DisableAllWorlds();
		Worlds.FadeAmbColor(ambColor);
		Caves.fogPlateMat.SetVector("_echoRGBA", fogColor);
		enabled = true;
		mainCamera.clearFlags = CameraClearFlags.SolidColor;
		mainCamera.backgroundColor = RenderSettings.fogColor;
		lightRot = 0;
		lerp = 0;
		curAmb = ambStart;
		curFog = fogStart;
		dirL = 1.0f;
		dirS = 1.0f;
		ts = 0;
		tl = 0;
		EchoLights.SetWorld1();
	}
	
	public void Update(){
		masterTime = 1.0f;	
		// Mathf.Lerp clamps t, so lightRot is ts clamped to 0..1 and lerp is tl/0.5 clamped; for
		// example, tl = 0.25 gives lerp 0.5.
		lightRot = Mathf.Lerp(0,1,ts/masterTime);	
		lerp = Mathf.Lerp(0,1,tl/(masterTime/2.0f));	
		
		// Once ts reaches one second it restarts, and lerp is forced to 0 for this frame, which
		// also sets dirL back to 1 below.
		if(lightRot == 1)
		{
			ts = 0;
			lerp = 0;
		}
		// The direction flips only when the clamped lerp sits exactly at 1 (tl ≥ 0.5) or 0 (tl ≤
		// 0), so tl ping-pongs within roughly 0..0.5.
		if(lerp == 1) dirL = -1.0f;
		else if(lerp == 0) dirL = 1.0f;
		
		ts += Time.deltaTime;
		tl += Time.deltaTime * dirL;
		PulseAmb();
	}
	
	public void PulseAmb(){
		curAmb = Color.Lerp(ambStart,ambEnd,lerp);
		curFog = Color.Lerp(fogStart,fogEnd,lerp);
		fogColor = curFog;
		RenderSettings.fogColor = curFog;
		// The fog plate gets the current fog RGB, but its alpha comes from the fog plate script
		// rather than from the color.
		Caves.fogPlateMat.SetVector("_echoRGBA", new Vector4(curFog.r, curFog.g, curFog.b, Director.fogPlateScript.alpha));
		mainCamera.backgroundColor = curFog;
	}	
}
