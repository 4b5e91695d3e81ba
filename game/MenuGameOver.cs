/*
 * Drives the game-over scoreboard. It caches the scoreboard's plates, text fields and button
 * renderers, records a new top score in PlayerPrefs, and slides four plates into place before the
 * buttons appear. Awake fills the texts once and gives each plate's AniMove a path from an offset
 * point back to its layout position. StartIntro refreshes the texts, shuts down the in-game view
 * and runs that slide, with input held off by Disable until Enable at the end. Back and Replay
 * fade to black, reset the game and hide this menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuGameOver : Menu {
			/// <summary>
			/// Scoreboard root, found by name across the whole scene. The background, by contrast,
			/// is found under this menu's own transform.
			/// </summary>
			Transform sb;
			GameObject buttons;
			GameObject score;
			GameObject dist;
			GameObject coins;
			GameObject totals;
			AniMove aniScore;
			AniMove aniDist;
			AniMove aniCoins;
			AniMove aniTotals;
			/// <summary>
			/// Length of the plate slide in seconds. StartIntro also waits exactly this long before
			/// snapping the plates to their final places.
			/// </summary>
			float introSpeed;
			/// <summary>
			/// Layout positions captured in Awake. They serve both as animation end points and as
			/// the snap-back targets after the intro.
			/// </summary>
			Vector3 scoreOrig;
			Vector3 distOrig;
			Vector3 coinsOrig;
			Vector3 totalsOrig;
			TextMesh text_bscore;
			TextMesh text_score;
			TextMesh text_dist;
			TextMesh text_coins;
			TextMesh text_totalCoins;
			TextMesh text_totalGems;
			GameObject bg;
			Renderer butPlay;
			Renderer butBack;
			Renderer butShop;

	override public void Awake() {
		introSpeed = 0.4f;
		
		bg = transform.Find("BG").gameObject;

		sb = GameObject.Find("ScoreBoard").transform;
		
		buttons = sb.Find("Buttons").gameObject;

		butPlay = buttons.transform.Find("ButPlay").gameObject.GetComponent("Renderer") as Renderer;		
		// The Back and Shop renderers sit on a same-named child of their button objects, so two
		// Find steps are needed to reach them.
		butBack = buttons.transform.Find("ButBack").Find("ButBack").gameObject.GetComponent("Renderer") as Renderer;		
		butShop = buttons.transform.Find("ButShop").Find("ButShop").gameObject.GetComponent("Renderer") as Renderer;		
		
		( buttons.transform.Find("ButBack").GetComponent("GUI_3D")	as GUI_3D ).SetPos();
		( buttons.transform.Find("ButShop").GetComponent("GUI_3D")	as GUI_3D ).SetPos();	

		score = sb.Find("Plate_Score").gameObject;	
		dist = sb.Find("Plate_Dist").gameObject;		
		coins = sb.Find("Plate_Coins").gameObject;	
		totals = sb.Find("Plate_Totals").gameObject;	
		
		aniScore = score.GetComponent("AniMove")	as AniMove;
		aniDist = dist.GetComponent("AniMove")	as AniMove;
		aniCoins = coins.GetComponent("AniMove")	as AniMove;
		aniTotals = totals.GetComponent("AniMove")	as AniMove;
		
		scoreOrig = score.transform.localPosition;
		distOrig = dist.transform.localPosition;
		coinsOrig = coins.transform.localPosition;
		totalsOrig = totals.transform.localPosition;
		
		text_bscore = sb.Find("Plate_bScore").Find("Field").GetComponent("TextMesh")	as TextMesh;
		text_score = sb.Find("Plate_Score").Find("Field").GetComponent("TextMesh")	as TextMesh;
		text_dist = sb.Find("Plate_Dist").Find("Field").GetComponent("TextMesh")		as TextMesh;
		text_coins = sb.Find("Plate_Coins").Find("Field").GetComponent("TextMesh")	as TextMesh;

		text_totalCoins = sb.Find("Plate_Totals").Find("text_coins").GetComponent("TextMesh")	as TextMesh;
		text_totalGems = sb.Find("Plate_Totals").Find("text_gems").GetComponent("TextMesh")	as TextMesh;
		
		// High score check
		if (PlayerPrefs.GetInt("topscore") < HUD.score)
			PlayerPrefs.SetInt("topscore", (int)HUD.score);
		
		// Read back from PlayerPrefs, so the best-score plate shows the stored value even when
		// this run did not beat it.
		text_bscore.text = PlayerPrefs.GetInt("topscore") + "";
		text_score.text = HUD.score + "";
		text_dist.text = HUD.distance + "m";
		text_coins.text = Coins.coins + "";
		
		text_totalCoins.text = PlayerData.totalCoins + "";
		text_totalGems.text = PlayerData.totalGems + "";
		
		// Animation positions
		aniScore.endPos = scoreOrig;
		aniDist.endPos = distOrig;
		aniCoins.endPos = coinsOrig;
		aniTotals.endPos = totalsOrig;
		
		// Start points push each plate in a different direction: score 2 up, distance 5 left,
		// coins 5 right, totals 2 down. StartIntro moves the plates by these same amounts, so each
		// slide begins where its plate already is.
		aniScore.startPos = scoreOrig + new Vector3(0, 2, 0);
		aniDist.startPos = distOrig + new Vector3(-5, 0, 0);
		aniCoins.startPos = coinsOrig + new Vector3(5, 0, 0);
		aniTotals.startPos = totalsOrig + new Vector3(0, -2, 0);
		
		aniScore.aniTime = introSpeed;
		aniDist.aniTime = introSpeed;
		aniCoins.aniTime = introSpeed;
		aniTotals.aniTime = introSpeed;
	}
		
	/// <summary>
	/// Refreshes only the coin and gem totals before activating the menu, its background and
	/// camera. The run's own score texts keep the values set by Awake or StartIntro.
	/// </summary>
	override public void Show() {
//	shoring up savedata
		print("data " + PlayerData.totalCoins);
		
		text_totalCoins.text = PlayerData.totalCoins + "";
		text_totalGems.text = PlayerData.totalGems + "";
		gameObject.SetActive(true);
		bg.SetActive(true);
		menuCamera.enabled = true;
		enabled = true;
	}

	override public void Hide() {
		gameObject.SetActive(false);
		bg.SetActive(false);
		menuCamera.enabled = false;
		enabled = false;
	}
	
	override public void Update() {

		MobilePress();

		// Button BACK - can't put this in ButBackScoreBoard because button is disabled in editor
		if (Input.GetKey(KeyCode.Escape)) {
			// Back runs as a coroutine so its fade can finish before the reset happens. Disable is
			// called straight away while it runs.
			StartCoroutine(Back());
			Disable();
		}
	}
		
	// Fired by GameManager.as
	override public void Open() {
		StartCoroutine(StartIntro());
	}
		
	// Scorebar class. Class InGame calls this on death
	override public IEnumerator StartIntro() {
		// Input stays disabled and the buttons stay hidden for the whole intro. Only Enable and
		// ShowButtons at the end bring them back.
		Disable();
		
		HideButtons();
		
		// High score check
		if (PlayerPrefs.GetInt("topscore") < HUD.score)
			PlayerPrefs.SetInt("topscore", (int)HUD.score);
		
		text_bscore.text = PlayerPrefs.GetInt("topscore") + "";
		text_score.text = HUD.score + "";
		text_dist.text = HUD.distance + "";
		text_coins.text = Coins.coins + "";
		
		text_totalCoins.text = PlayerData.totalCoins + "";
		text_totalGems.text = PlayerData.totalGems + "";

		bg.SetActive(true);

		// The in-game camera, HUD and worlds are turned off before Director.inGame is cleared,
		// keeping the order the EchoLights call needs.
		Cameras.camGame.enabled = false;
		Director.hudScript.go.SetActive(false);	
		Worlds.DisableAllWorlds();
		EchoLights.SetGameOver();	// must come after before Director.inGame = false
		
		Director.inGame = false;
		
		RenderSettings.ambientLight = Convert.RGBtoDec(40, 40, 40, 255);
		
		// Pushes the plates to the same offsets as the AniMove start points from Awake. Each step
		// adds to the current position, so this relies on the plates sitting at their layout
		// positions when the intro begins.
		Vector3 scorePos = score.transform.localPosition;
		scorePos.y = scorePos.y + 2;
		score.transform.localPosition = scorePos;
		Vector3 distPos = dist.transform.localPosition;
		distPos.x = distPos.x - 5;
		dist.transform.localPosition = distPos;
		Vector3 coinsPos = coins.transform.localPosition;
		coinsPos.x = coinsPos.x + 5;
		coins.transform.localPosition = coinsPos;
		Vector3 totalsPos = totals.transform.localPosition;
		totalsPos.y = totalsPos.y - 2;
		totals.transform.localPosition = totalsPos;
			
		StartCoroutine (CameraFade.FadeFromBlack());
		// Half a second of the fade from black plays before the plates start to move.
		yield return new WaitForSeconds (0.5f);	

//		Board slides in from top
		aniScore.AniPlay();
		aniDist.AniPlay();
		aniCoins.AniPlay();
		aniTotals.AniPlay();
			

		yield return new WaitForSeconds (introSpeed);	
		
		// Once the animation time has passed, the plates are snapped to their exact layout
		// positions and their AniMove components are switched off.
		score.transform.localPosition = scoreOrig;
		dist.transform.localPosition = distOrig;
		coins.transform.localPosition = coinsOrig;
		totals.transform.localPosition = totalsOrig;		

		aniScore.enabled = false;
		aniDist.enabled = false;
		aniCoins.enabled = false;
		aniTotals.enabled = false;
		
		Audio.m_title.Play();
		Audio.title_sharp.Play();

		StartCoroutine (CameraFade.FadeFromWhite());		
		ShowButtons();
		Enable();	
	}		
	
	// End Animation (Stopping)
	override public void ShowButtons() {		
		butPlay.enabled = true;
		butBack.enabled = true;
		butShop.enabled = true;
	}
		
	override public void HideButtons() {	
		butPlay.enabled = false;
		butBack.enabled = false;
		butShop.enabled = false;
	}
	
	/// <summary>
	/// Works like Back but sets Director.playImmediately first. Both wait the fade time plus 0.15
	/// s, so the screen is fully black before ResetGame and Hide run.
	/// </summary>
	override public IEnumerator Replay() {
		Audio.audioScript.FadeOut(Audio.m_title);
		
		Director.playImmediately = true;
		CameraFade.showLoadAfterFade = true;
		StartCoroutine(CameraFade.FadeToBlack());		
		yield return new WaitForSeconds(CameraFade.fadeTime + 0.15f);
		
		Director.ResetGame();
		Hide();
	}
	
	override public IEnumerator Back() {
		Audio.audioScript.FadeOut(Audio.m_title);
		
		CameraFade.showLoadAfterFade = true;
		StartCoroutine(CameraFade.FadeToBlack());
		yield return new WaitForSeconds(CameraFade.fadeTime + 0.15f);

		Director.ResetGame();
		Hide();
	}
	
	override public void OpenUpgrades() {
		// Calls Show before Open on the upgrades menu, the same order MenuMain.ShowUpgrades uses.
		Menus.upgrades.Show();
		Menus.upgrades.Open();
	}
}
