/*
 * Runs the title screen: two title pieces slide in from opposite sides, then the buttons appear
 * and the title music starts, and leaving reverses the slide. Awake records each piece's resting
 * position and derives offset positions from it. ResetMenu places everything at those offsets
 * before MenuIntro animates the pieces home. PlayGame fades the music, plays the exit slide, then
 * hands over to the cave intro and hides this menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuMain : Menu {
	public Menu upgradesMenu;
	Transform playBut;
	Player playerScript;
	Transform menuBut;
	Transform hud;
			
	// Animations
	Transform razor;	
	Transform run;	
	Transform buttons;
	CaveIntro introScript;

// Private
	Transform tf;

	/// <summary>
	/// buttonsPosStart is the buttons' resting position and buttonsPosEnd is 3 units lower. The
	/// buttons jump between the two rather than animating.
	/// </summary>
	Vector3 buttonsPosStart;
	Vector3 razorPosStart;
	Vector3 runPosStart;

	Vector3 buttonsPosEnd;
	Vector3 razorPosEnd;
	Vector3 runPosEnd;

	float introTime;
	float extroTime;
	bool startMusic;

	AniMove aniRazor;
	AniMove aniRun;

	override public void Awake() {
		tf = transform;
		
		introTime = 0.3f;
		extroTime = 0.4f;	
		
		upgradesMenu = GameObject.Find("MenuUpgrades").GetComponent("Menu") as Menu;		
		playerScript = GameObject.Find("Player").GetComponent("Player") as Player;

		hud = Director.hudScript.transform;		
		buttons = tf.Find("Buttons");
		
		playBut = buttons.Find("ButPlay");
		menuBut = buttons.Find("ButMenu");

		razor = tf.Find("TitleRazor");
		run = tf.Find("TitleRun");
		
		aniRazor = razor.GetComponent("AniMove") as AniMove;
		aniRun = run.GetComponent("AniMove") as AniMove;
		
		aniRazor.aniTime = introTime;
		aniRun.aniTime = introTime;
								
		buttonsPosStart = buttons.localPosition;
		buttonsPosEnd = buttons.localPosition + new Vector3(0, -3, 0);
		
		// Title pieces start 4 units away from their resting place, razor to the left and run to
		// the right. For example, a resting x of 0 gives start x values of -4 and 4.
		razorPosStart = razor.localPosition + new Vector3(-4, 0, 0);
		runPosStart = run.localPosition + new Vector3(4, 0, 0);
		
		razorPosEnd = razor.localPosition;
		runPosEnd = run.localPosition;

		// Get objects
		introScript = GameObject.Find("CaveIntro").GetComponent("CaveIntro") as CaveIntro;
	}
		
	override public void Start() {
	}
	
	override public void Open() {
		ResetMenu();
		StartCoroutine(MenuIntro());
	}
	
	override public void Close() {
		MenuExtro();
	}
		
	// ------------------------------------------------------------------------------------------
	// ANIMATION
	// ------------------------------------------------------------------------------------------

		// Play intro after 1 second
	override public IEnumerator MenuIntro() {
		// Input is off for the whole intro: a 1 second pause, the title slide, then Enable once
		// the buttons are back.
		Disable();
		
		if (Director.notFirstLoad == false) startMusic = true;
		else startMusic = false;
		
		ResetMenu();
		yield return new WaitForSeconds(1.0f);

//		Animate in menu
		aniRazor.aniTime = introTime;
		aniRun.aniTime = introTime;

		aniRazor.AniPlay();
		aniRun.AniPlay();
		yield return new WaitForSeconds (introTime);		
	
		// Once introTime has passed, AniMove is switched off and both titles are snapped to their
		// resting positions.
		aniRazor.enabled = false;
		aniRun.enabled = false;
		
		razor.localPosition = razorPosEnd;
		run.localPosition = runPosEnd;	
		Audio.title_sharp.Play();
		
		// Changes the static CameraFade.fadeTime, which MenuGameOver also reads to time its
		// fade-to-black waits.
		CameraFade.fadeTime = 0.65f;
		StartCoroutine (CameraFade.FadeFromWhite());
		
		buttons.localPosition = buttonsPosStart;
		Enable();
		
		// Start music 
		yield return new WaitForSeconds (0.25f);	

		Audio.m_title.Play();
	}
	
	/// <summary>
	/// Reverses each AniMove by swapping its start and end points and uses the slower extroTime.
	/// ResetMenu restores the forward direction before the next intro.
	/// </summary>
	override public void MenuExtro() {
		aniRazor.aniTime = extroTime;
		aniRun.aniTime = extroTime;
		aniRazor.startPos = razorPosEnd;
		aniRazor.endPos = razorPosStart;
		aniRazor.AniPlay();

		aniRun.startPos = runPosEnd;
		aniRun.endPos = runPosStart;		
		aniRun.AniPlay();
		buttons.localPosition = buttonsPosEnd;
	}
	
	override public void ResetMenu() {
		razor.localPosition = razorPosStart;
		run.localPosition = runPosStart;

		aniRazor.startPos = razorPosStart;
		aniRazor.endPos = razorPosEnd;

		aniRun.startPos = runPosStart;
		aniRun.endPos = runPosEnd;
		
		buttons.localPosition = buttonsPosEnd;
	}
		
	override public void Update() {
		MobilePress();

		// Escape quits the application from the title screen.
		if (Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}

	override public void ShowUpgrades() {	
		upgradesMenu.Show();
		upgradesMenu.Open();
	}	

	/// <summary>
	/// Waits 0.6 s, longer than the 0.4 s extro, so the titles finish leaving before the cave intro
	/// starts and this menu hides.
	/// </summary>
	override public IEnumerator PlayGame() {
		Audio.audioScript.FadeOut(Audio.m_title);

		MenuExtro();
		yield return new WaitForSeconds (0.6f);	
		
		introScript.StartIntro();
		
		Hide();
	}
}
