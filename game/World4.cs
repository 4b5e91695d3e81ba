/*
 * Fourth world, built like the third. Awake caches the W3Cam-tagged camera transform, W3_Bg and a
 * light color. Setup applies opaque fog to the fog plate, stores the camera position, places the
 * sun, fades the fog and ambient colors, and selects the fourth echo-light set.
 */
using UnityEngine;

[System.Serializable]
public class World4 : World{
	public Transform w3_cam;
	private Transform cam;
	private Vector3 origPos;
	private GameObject w3Bg;
	private Color lightColor;
	private GameObject sun;
	private SunCam sunScript;
	
	public void Awake(){
		w3_cam = GameObject.FindWithTag("W3Cam").camera.transform;
		w3Bg = GameObject.Find("W3_Bg");
		//get color from screenshot color wheel, convert to 0-1 values
		// R = 236/255 = 0.92 G = 227/255 = 0.89 B = 217/255 = 0.85
		lightColor = Convert.RGBtoDec(236,227,217,255);
	}
	
	public override void Setup(){
		Worlds.DisableAllWorlds();
		fogColor.a = 1;
		Caves.fogPlateMat.SetVector("_echoRGBA", fogColor);
		enabled = true;
		origPos = w3_cam.position;
		
		SunCam.SetSun();
		Worlds.FadeFogColor(fogColor);
		Worlds.FadeAmbColor(ambColor);
		EchoLights.SetWorld4();
	}
	
	
}
