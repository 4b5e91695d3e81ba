/*
 * Holds the scene's directional light, point light and player explosion object in static fields
 * found on Awake. Its static Set methods switch the lights on or off and move the single point
 * light to a new parent, with a preset offset, color, range and intensity for each context. Awake
 * must run before any of them is called.
 */
using System;
using UnityEngine;


[Serializable]
public class EchoLights : MonoBehaviour
{
	[NonSerialized]
	public static GameObject mainDir;
	[NonSerialized]
	public static GameObject mainPoint;
	[NonSerialized]
	public static GameObject playerExp;
	[NonSerialized]
	public static Light		 mainDirLight;
	[NonSerialized]
	public static Light		 mainPointLight;
	
	[NonSerialized]
	public static Transform mainPointTF;
	
	public void Awake ()
	{
		mainDir = GameObject.Find("MainDir");
		mainPoint = GameObject.Find("MainPoint");
		playerExp = GameObject.Find("EchoPlayerExplosion");
		
		mainPointTF = mainPoint.transform;
		
		mainDirLight = mainDir.light;
		mainPointLight = mainPoint.light;
	}
	
	public static void ResetLights (){
	}
	
	public static void SetPlayerLight (){
		
		mainPoint.SetActive(true);
		// Parenting to the player transform makes the light follow the player. The offset is in
		// the player's local space.
		mainPoint.transform.parent = Player.tf;
		mainPoint.transform.localPosition = new Vector3(2.343399f,0.1263355f,-1.10494f);
		// Colors are given as 0–255 channel values, with alpha last.
		mainPointLight.color = Convert.RGBtoDec(255,255,255,255);
		mainPointLight.range = 51.4f;
		mainPointLight.intensity = 0.93f;
	}
	
	public static void SetGameOver (){
		mainDir.SetActive(false);
		mainPoint.SetActive(true);
		RenderSettings.ambientLight = Convert.RGBtoDec(79,79,79,255);
		// The game-over menu background is looked up by name on each call.
		mainPoint.transform.parent = GameObject.Find("Menu_GameOver").transform.Find("BG");
		mainPoint.transform.localPosition = new Vector3(-4.809934f,-0.3978252f,15.05542f);
		mainPointLight.color = Convert.RGBtoDec(252,172, 97,255);
		mainPointLight.range = 70.8f;
		mainPointLight.intensity = 3.9f;
	}
	
	public static void SetCore (){
		// Set to true here. No method of this class sets it back.
		changingCore = true;
		mainDir.SetActive(false);
		mainPoint.transform.parent = Core.spinBot;
		mainPoint.transform.localPosition = new Vector3(-0.06728673f,-9.102229f,40.4f);
		mainPointLight.color = Convert.RGBtoDec(65,171,255,255);
		mainPointLight.range = 150.78f;
		mainPointLight.intensity = 2.3f;
	}
	
	[NonSerialized]
	public static bool changingCore;
	
	/// <summary>
	/// Turns both lights on, reuses the player light preset and shows the player's siren.
	/// </summary>
	public static void SetWorld1 (){
		mainPoint.SetActive(true);
		mainDir.SetActive(true);
		SetPlayerLight();
		Player.siren.SetActive(true);
	}
	
	public static void SetWorld2 (){
		// Worlds 2 to 5 light the scene with the point light alone.
		mainDir.SetActive(false);
		mainPoint.SetActive(true);
		mainPoint.transform.parent = Player.tf;
		mainPoint.transform.localPosition = new Vector3(-6.415056f,-1.005759f,13.4395f);
		mainPointLight.color = Convert.RGBtoDec(213,233,255,255);
		mainPointLight.range = 100f;
		mainPointLight.intensity = 1.26f;
	}
	
	public static void SetWorld3 (){
		mainDir.SetActive(false);
		mainPoint.SetActive(true);
		mainPoint.transform.parent = Player.tf;
		mainPoint.transform.localPosition = new Vector3(-27.7397f,18, 45.72206f);
		mainPointLight.color = Convert.RGBtoDec(255,201,118,255);
		mainPointLight.range = 130f;
		mainPointLight.intensity = 8f;
	}
	
	public static void SetWorld4 (){
		mainDir.SetActive(false);
		mainPoint.SetActive(true);
		mainPoint.transform.parent = Player.tf;
		mainPoint.transform.localPosition = new Vector3(-9.752181f,21.45312f, 53.39844f);
		mainPointLight.color = Convert.RGBtoDec(255,234,203,255);
		mainPointLight.range = 188f;
		mainPointLight.intensity = 5.68f;
	}
	
	public static void SetWorld5 (){
		mainPoint.SetActive(true);
		mainDir.SetActive(false);
		mainPoint.transform.parent = Player.tf;
		mainPoint.transform.localPosition = new Vector3(-0.8175386f,-2.264053f,-0.1455966f);
		mainPointLight.color = Convert.RGBtoDec(206,251,0,255);
		mainPointLight.range = 12.78f;
		mainPointLight.intensity = 3f;
		// World 5 is the only preset here that hides the player's siren.
		Player.siren.SetActive(false);
	}
}
