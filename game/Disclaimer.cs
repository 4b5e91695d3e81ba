/*
 * Splash scene: it hides the load screen on wake, then on any touch, or at once on the web player,
 * shows it and loads Scene_Game.
 */
using System;
using UnityEngine;


[Serializable]
public class Disclaimer : MonoBehaviour
{
	
	GameObject loadScreen;
	
	public void Awake ()
	{
		loadScreen = GameObject.Find("LoadScreen");
		loadScreen.SetActive(false);
	}
	
	public void Update ()
	{
		if(Input.touchCount > 0){
			loadScreen.SetActive(true);
			Application.LoadLevel("Scene_Game");
		}
		if(OS.getPlatform() == OS.Platform.WEBPLAYER){
			loadScreen.SetActive(true);
			Application.LoadLevel("Scene_Game");
		}
	}
}
