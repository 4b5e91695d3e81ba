/*
 * Boots and resets the game scene and holds global state and cached component references in static
 * fields that other classes read. Awake loads player data, applies the tutorial flags and runs
 * Setup, which sets collision rules and fills the static references. Start shows black, prepares
 * the caves, warms shaders and calls ResetGame. ResetGame resets each subsystem and ends in
 * AfterLoad, which either starts the cave intro at once or opens the title menu. The Die coroutine
 * either opens the regen menu or fades out and resets straight into play.
 */
using System;
using System.Collections;
using UnityEngine;


[Serializable]
public class Director : MonoBehaviour
{
	[NonSerialized]
	public static GameObject dir;
	[NonSerialized]
	public static bool inTut;
	
	[NonSerialized]
	public static Camera2D camScript;
	[NonSerialized]
	public static HUD hudScript;
	[NonSerialized]
	public static FireBall fireBallScript;
	[NonSerialized]
	public static Player playerScript;
	[NonSerialized]
	public static DoorIntro doorIntroScript;
	[NonSerialized]
	public static SirenLight sirenScript;
	[NonSerialized]
	public static CoreCave coreScript;
	[NonSerialized]
	public static CaveIntro caveIntroScript;
	[NonSerialized]
	public static Director dirScript;
	[NonSerialized]
	public static MenuOutrun outrunScript;
	[NonSerialized]
	public static MenuMain mainMenuScript;
	[NonSerialized]
	public static FogPlate fogPlateScript;
	[NonSerialized]
	public static CameraFade camFadeScript;
	[NonSerialized]
	public static Caves cavesScript;
	[NonSerialized]
	public static ObjectPool coinPoolScript;
	[NonSerialized]
	public static Options optionsScript;
	GameObject menuMain;
	
	[NonSerialized]
	public static bool notFirstLoad;
	
	/// <summary>
	/// Order matters: SetTut reads PlayerData.tutPlayed, so PlayerData.StartUp must run first.
	/// SetTut also needs tutorial, so the Find comes before both.
	/// </summary>
	public void Awake ()
	{
		tutorial = GameObject.Find("CameraTutorial");
		
		PlayerData.StartUp();
		SetTut();
		Setup();
	}
	
	[NonSerialized]
	public static Material blackMat;
	
	// Use this for initialization
	public IEnumerator Start()
	{
		Destroy(GameObject.Find("CameraPreload"));
		CameraFade.ShowBlack();
		
		// The two short waits spread the cave setup and shader warmup over later frames while the
		// screen stays black.
		yield return new WaitForSeconds(0.25f);
		cavesScript.Setup();
		cavesScript.ArrangeCaves();
		Menus.Hide();
		Shader.WarmupAllShaders();
		yield return new WaitForSeconds(0.1f);
		ResetGame();
	}
	
	/// <summary>
	/// Keeps inTut, the tutorial camera object and the three PlayerData tutorial flags in step with
	/// one saved value. ResetGame calls it again, so a finished tutorial turns all of them off on
	/// the next reset.
	/// </summary>
	public static void SetTut (){
		if(PlayerData.tutPlayed){
			inTut = false;
			tutorial.SetActive(false);
			PlayerData.playTut = false;
			PlayerData.createTut = false;
			PlayerData.sortTutCaves = false;
		}
		else{
			inTut = true;
			tutorial.SetActive(true);
			PlayerData.playTut = true;
			PlayerData.createTut = true;
			PlayerData.sortTutCaves = true;
		}
	}
	
	[NonSerialized]
	public static bool showHide;
	[NonSerialized]
	public static bool playImmediately;
	[NonSerialized]
	public static bool inGame;
	
	public void Setup ()
	{
		paused = false;
		showHide = true;
		
		// An eventMask of 0 stops these cameras from sending mouse events to any layer. The web
		// player keeps its masks.
		if(OS.platform != OS.Platform.WEBPLAYER){
			GameObject.Find("CameraGame").camera.eventMask = 0;
			GameObject.FindWithTag("GUICamera").camera.eventMask = 0;
			GameObject.Find("CameraFade").camera.eventMask = 0;
			GameObject.Find("W3_Camera").camera.eventMask = 0;
		}
		
		blackMat = transform.Find("BlackMat").renderer.sharedMaterial;
		
		// Each call turns off physics contacts between one pair of named layers. Pairs missing
		// from this list keep colliding as usual.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("Bullet"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("Player"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("IgnoreBullet"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("TutTrigger"), true);
		
		
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("PlayerCollision"), LayerMask.NameToLayer("Core"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("CoreNuts"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CoreNuts"), LayerMask.NameToLayer("CoreNuts"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CoreNuts"), LayerMask.NameToLayer("TakeDamage"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CoreNuts"), LayerMask.NameToLayer("Default"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CoreNuts"), LayerMask.NameToLayer("IgnoreAll"), true);
		
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Core"), LayerMask.NameToLayer("Core"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("TakeDamage"), LayerMask.NameToLayer("Core"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("TakeDamage"), LayerMask.NameToLayer("TakeDamage"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("PlayerCollision"), LayerMask.NameToLayer("TakeDamage"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Core"), LayerMask.NameToLayer("TakeDamage"), true);
		
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("IgnoreAll"), LayerMask.NameToLayer("Player"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("IgnoreAll"), LayerMask.NameToLayer("Bullet"), true);
		
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("TurretBullet"), LayerMask.NameToLayer("TakeDamage"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("TurretBullet"), LayerMask.NameToLayer("Turret"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Turret"), LayerMask.NameToLayer("TakeDamage"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("TurretBullet"), LayerMask.NameToLayer("TurretBullet"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("TurretBullet"), LayerMask.NameToLayer("Bullet"), true);
		
		menuMain = GameObject.Find("MenuMain");
		// ResetGame is static and reaches the instance method AfterLoad through this reference.
		dirScript = (Director)GameObject.Find("Director").GetComponent(typeof(Director));
		
		caveIntroScript = (CaveIntro)GameObject.Find("CaveIntro").GetComponent(typeof(CaveIntro));
		coreScript = (CoreCave)GameObject.Find("CoreCave").GetComponent(typeof(CoreCave));
		hudScript = (HUD)GameObject.Find("HUD").GetComponent(typeof(HUD));
		playerScript = (Player)GameObject.Find("Player").GetComponent(typeof(Player));
		fireBallScript = (FireBall)GameObject.Find("FireBall").GetComponent(typeof(FireBall));
		doorIntroScript = (DoorIntro)GameObject.Find("DoorIntro").GetComponent(typeof(DoorIntro));
		sirenScript = (SirenLight)GameObject.Find("SirenLight").GetComponent(typeof(SirenLight));
		
		outrunScript = (MenuOutrun)GameObject.Find("MenuOutrun").GetComponent(typeof(MenuOutrun));
		
		fogPlateScript = (FogPlate)GameObject.Find("FogPlate").GetComponent(typeof(FogPlate));
		camFadeScript = (CameraFade)GameObject.Find("CameraFade").GetComponent(typeof(CameraFade));
		camScript = (Camera2D)GameObject.Find("CameraPro").GetComponent(typeof(Camera2D));
		cavesScript = (Caves)GameObject.Find("Caves").GetComponent(typeof(Caves));
		coinPoolScript = (ObjectPool)GameObject.Find("PoolCoins").GetComponent(typeof(ObjectPool));
		optionsScript = (Options)GameObject.Find("Options").GetComponent(typeof(Options));
		
		dir = this.gameObject;
		OS.getPlatform();
		Application.targetFrameRate = 60;
	}
	
	public void MuteSound (){
		if(!Audio.muted) Audio.Mute(); else Audio.Unmute();
	}
	
	[NonSerialized]
	public static bool paused;
	[NonSerialized]
	public static GameObject tutorial;
	
	/// <summary>
	/// Toggles pause. A timeScale of 0 also freezes WaitForSeconds coroutines such as Die until
	/// unpause. On unpause, volume returns to 1 only when sound is not muted.
	/// </summary>
	public void PauseGame (){
		if(paused){
			Menus.inMenu = false;
			paused = false;
			Options.pauseScreen.SetActive(false);
			Time.timeScale = 1;
			if(!Audio.muted) AudioListener.volume = 1;
		} else {
			Menus.inMenu = true;
			paused = true;
			Options.pauseScreen.SetActive(true);
			Time.timeScale = 0;
			AudioListener.volume = 0;
		}
	}
	
	/// <summary>
	/// ResetGame ends here, so this runs after every reset. playImmediately is set only by Die in
	/// the tutorial path. It skips the title and starts the cave intro, then it is cleared so the
	/// next reset shows the title.
	/// </summary>
	public void AfterLoad ()
	{
		CameraFade.HideLoad();
		inGame = true;
		if(playImmediately){
			StartCoroutine(CameraFade.FadeFromBlack());
			Audio.StopAllSounds();
			caveIntroScript.StartIntro();
		} else StartCoroutine(StartTitle());
		
		playImmediately = false;
		notFirstLoad = true;
	}
	
	/// <summary>
	/// StartCoroutine runs this body up to its first yield before AfterLoad sets notFirstLoad. So
	/// on the first load it waits 0.5 s before opening the menu, and on later resets it opens at
	/// once.
	/// </summary>
	public IEnumerator StartTitle(){
		StartCoroutine(CameraFade.FadeFromBlack());
		if(!notFirstLoad) yield return new WaitForSeconds(0.5f);
		Menus.mainMenu.ResetMenu();
		Menus.mainMenu.Show();
		Menus.mainMenu.Open();
	}
	
	/// <summary>
	/// Clears coins, gems, pause and menu state, empties the coin and bullet pools, and resets each
	/// scene system before handing off to AfterLoad.
	/// </summary>
	public static void ResetGame (){
		camScript.enabled = true;
		Coins.coins = 0;
		Coins.gems = 0;
		Menus.inMenu = false;
		playingGame = false;
		paused = false;
		GameObject.Find("PoolCoins").SendMessage("ResetPool");
		GameObject.Find("PoolBulletFull").SendMessage("ResetPool");
		GameObject.Find("PoolBulletSingle").SendMessage("ResetPool");
		
		SetTut();
		
		Cameras.camGame.enabled = true;
		// On the first load, Start has already arranged the caves, so PlaceCaves runs only on
		// later resets.
		if(notFirstLoad) cavesScript.PlaceCaves();
		SunCam.sun.SetActive(false);
		SwipeControl.ClearSwipe();
		CameraShake.KillShake();
		iTween.Stop();
		Worlds.ResetGame();
		coreScript.ResetCore();
		fireBallScript.ResetFireBall();
		hudScript.ResetHud();
		
		playerScript.ResetPlayer();
		doorIntroScript.CloseDoor();
		sirenScript.ResetSiren();
		
		CoinStrings.ResetCoins();
		// The intro coin string is placed only once the tutorial has been played.
		if(PlayerData.tutPlayed){
			((CoinString)caveIntroScript.transform.Find("CoinString").GetComponent(typeof(CoinString))).SetCoinPos();
			((CoinString)caveIntroScript.transform.Find("CoinString").GetComponent(typeof(CoinString))).PlaceCoins();
		}

		camScript.ResetCam();
		outrunScript.ResetOutRun();
		Worlds.world[1].Setup();
		
		// With the tutorial pending, its prompts are hidden and the caves are set to the tutorial
		// layout. Otherwise the tutorial object is switched off.
		if(!PlayerData.tutPlayed){
			tutorial.SendMessage("HideAllTuts");
			cavesScript.SetTut();
		}
		else tutorial.SetActive(false);
		
		dirScript.AfterLoad();
	}
	
	
	/// <summary>
	/// Must be started with StartCoroutine. After 0.2 s the player explosion light turns off, and
	/// at 2 s in total the outcome is chosen.
	/// </summary>
	public IEnumerator Die ()
	{
		yield return new WaitForSeconds(0.2f);
		EchoLights.playerExp.SetActive(false);
		yield return new WaitForSeconds(1.8f);
		if(PlayerData.tutPlayed){
			Menus.regenMenu.Show();
			Menus.regenMenu.Open();
		} else {
			CameraFade.showLoadAfterFade = true;
			StartCoroutine(CameraFade.FadeToBlack());
			// Waits for the fade to finish plus 0.15 s so the reset happens behind a fully black
			// screen.
			yield return new WaitForSeconds(CameraFade.fadeTime + 0.15f);
			iTween.Stop();
			// Read by AfterLoad inside ResetGame, so play restarts at the cave intro without the
			// title.
			playImmediately = true;
			ResetGame ();
		}
	}
	
	public void DisableAllScripts (){
	}
	
	public void DevMats (){
		Renderer[] list = FindObjectsOfType(typeof(Renderer)) as Renderer[];
		foreach(Renderer c in list){
			if(c.material.shader.name == "Diffuse"){
			}
		}
	}
	
	[NonSerialized]
	public static bool playingGame;
}
