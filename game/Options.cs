/*
 * Drives the in-game options bar with its pause, quit and mute buttons. Awake finds the buttons,
 * positions the bar through GUI_3D, and hides the pause and quit screens. It keeps those screens
 * in static fields so other code can reach them. The quit flow has three steps: QuitGame freezes
 * time and silences audio, QuitNo undoes this, and QuitYes fades out and resets the game.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Options : Menu
{
	[System.NonSerialized] static Camera optionsCam;
	
	GameObject butMute;
	GameObject butQuit;
	GameObject butPause;
	
	[System.NonSerialized] public static GameObject pauseScreen;
	[System.NonSerialized] public static GameObject quitScreen;
	
	public override void Awake ()
	{
		butMute = transform.Find("ButMute").gameObject;
		butQuit = transform.Find("ButQuit").gameObject;
		butPause = transform.Find("ButPause").gameObject;
		
		((GUI_3D)gameObject.GetComponent(typeof(GUI_3D))).SetPos();
		
		pauseScreen = GameObject.Find("PauseScreen");
		pauseScreen.SetActive(false);
		quitScreen = GameObject.Find("QuitScreen");
		quitScreen.SetActive(false);
	}
	
	public override void Start ()
	{
		
	}
	
	public override void Show ()
	{
		Director.playingGame = true;
		
		// On PC the component stays enabled and only the buttons toggle. On other platforms the
		// menu camera and component toggle.
		if(OS.platform == OS.OSType.PC)
		{
			enabled = true;
			butPause.SetActive(true);
			butQuit.SetActive(true);
		}
		else
		{
			menuCamera.enabled = true;
			enabled = true;
		}
	}
	
	public override void Hide ()
	{
		if(OS.platform == OS.OSType.PC)
		{
			enabled = true;
			butPause.SetActive(false);
			butQuit.SetActive(false);
		}
		else
		{
			menuCamera.enabled = false;
			enabled = false;
		}
	}
	
	public override void Update ()
	{
		MobilePress();
	}
	
	public override void PauseGame ()
	{
		quitScreen.SetActive(false);
		Director.dirScript.PauseGame();
	}
	
	public override void QuitGame ()
	{
		Menus.inMenu = true;
		Director.paused = false;
		pauseScreen.SetActive(false);
		quitScreen.SetActive(true);
		Time.timeScale = 0;
		AudioListener.volume = 0;
	}
	
	public override void QuitNo ()
	{
		Menus.inMenu = false;
		quitScreen.SetActive(false);
		Time.timeScale = 1;
		
		if(!Audio.muted)
			AudioListener.volume = 1;
	}
	
	public override IEnumerator QuitYes ()
	{
		PowerUps.StopAll();
		// Time is resumed first because WaitForSeconds runs on scaled time and would never finish
		// at timeScale 0.
		Time.timeScale = 1;
		Director.playerScript.enabled = false;
		CameraFade.showLoadAfterFade = true;
		StartCoroutine(CameraFade.FadeToBlack());
		// The extra 0.15 seconds lets the fade finish before the screen is torn down.
		yield return new WaitForSeconds(CameraFade.fadeTime + 0.15f);
		quitScreen.SetActive(false);
		Hide();
		Audio.StopAllSounds();
		
		if(!Audio.muted)
			AudioListener.volume = 1;
		
		Director.ResetGame();
	}
	
	public override void MuteGame ()
	{
		if(Audio.muted)
			Audio.Unmute();
		else
			Audio.Mute();
	}
}
