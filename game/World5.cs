/*
 * Fifth world: Setup applies fog to the fog plate, sets a solid camera background, fades the fog
 * and ambient colors, and selects the fifth echo-light set.
 */
using UnityEngine;

[System.Serializable]
public class World5 : World{
	private Color curAmb;
	private Color curFog;
	
	public void Awake(){
		mainCamera =  GameObject.Find("CameraGame").camera;
	}
	
	public override void Setup(){
		Worlds.DisableAllWorlds();
		Caves.fogPlateMat.SetVector("_echoRGBA", fogColor);
		mainCamera.clearFlags = CameraClearFlags.SolidColor;
		mainCamera.backgroundColor = RenderSettings.fogColor;
		Worlds.FadeFogColor(fogColor);
		Worlds.FadeAmbColor(ambColor);
		EchoLights.SetWorld5();
	}
	
}
