/*
 * Second world. Setup applies this world's opaque fog to the fog plate and render settings, fades
 * the ambient light, and gives the camera a solid fog-colored background. Update scrolls the
 * _echoUV offset of the beam and laser materials by one unit per second.
 */
using UnityEngine;

[System.Serializable]
public class World2 : World{
	private float beamOffset;
	private Material beamMat;
	private float laserOffset;
	private Material laserMat;
	private Material stumpMat;
	
	public void Awake(){
		mainCamera = GameObject.Find("CameraGame").camera;
		// These are shared materials, so the scrolling offset affects every renderer that uses
		// them.
		beamMat = transform.Find("LCBeam").renderer.sharedMaterial;
		laserMat = transform.Find("LCLaserMat").renderer.sharedMaterial;
		stumpMat = transform.Find("LCStump").renderer.sharedMaterial;
	}
	
	public override void Setup(){
		Worlds.DisableAllWorlds();
		fogColor.a = 1;
		Caves.fogPlateMat.SetVector("_echoRGBA", fogColor);
		enabled = true;
		// Reads the fog color through slot 2 of the Worlds registry rather than from this
		// instance's field.
		RenderSettings.fogColor = Worlds.world[2].fogColor;
		Worlds.FadeAmbColor(ambColor);
		mainCamera.clearFlags = CameraClearFlags.SolidColor;
		mainCamera.backgroundColor = RenderSettings.fogColor;
		EchoLights.SetWorld2();
		beamOffset = 0;
	}
	
	public void Update(){
		beamOffset += 1 * Time.deltaTime;
		beamMat.SetVector("_echoUV", new Vector4(-beamOffset,0,0,0));
		laserMat.SetVector("_echoUV", new Vector4(-beamOffset,0,0,0));
	}
}
