/*
 * Offers a paid continue after death, with a three-second countdown bar. Open prices it in gems
 * and starts TimeToRegen on a 0.05s repeat. Either Space or a press accepts the offer through
 * Regenerate. If the bar runs out first, Die fades to the game-over menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuRegen : Menu
{
	GameObject go;
	Transform timeBar;
	float timeStamp;
	Vector3 origPos;
	TextMesh textGem;
	int gemCost;
	Transform tf;
	GameObject txt_notEnough;
	GameObject space;

	public override void Awake ()
	{
		tf = transform.Find("Regenerator");
		go = tf.gameObject;
		
		space = tf.Find("PressSpace").gameObject;
		space.SetActive(false);
		
		origPos = go.transform.position;
		timeBar = tf.Find("BarTime").Find("Bar");
		textGem = (TextMesh)tf.Find("TextGem").GetComponent(typeof(TextMesh));
		txt_notEnough = tf.Find("NotEnough").gameObject;
	}
	public override void Start ()
	{
	
	}
	public override void Update ()
	{
		// Space is read only when OS.platform is not 1, the same case in which Open shows the
		// PressSpace prompt.
		if(OS.platform != 1 && Input.GetKeyDown(KeyCode.Space))
			Regenerate();
			
		MobilePress();
	}
	public override void Open ()
	{
		enabled = true;
		
		((ParticleSystem)GameObject.Find("PlayerDebris").GetComponent(typeof(ParticleSystem))).Stop();
		((ParticleSystem)GameObject.Find("PlayerDebris").GetComponent(typeof(ParticleSystem))).Clear();
		
		// With no earlier death the price is 1 gem; otherwise it is Player.regenNum, capped at 16.
		if(Player.died == 0)
		{
			gemCost = 1;
		}
		else
		{
			gemCost = (int)Player.regenNum;
		}
		if(gemCost >= 16)
			gemCost = 16;
		
		textGem.text = "x" + gemCost.ToString();
		timeStamp = Time.time;
		InvokeRepeating("TimeToRegen",0.001f,0.05f);
		txt_notEnough.SetActive(false);

		if(OS.platform != 1)
			space.SetActive(true);
	}
	/// <summary>
	/// Bar scale is the share of three seconds left: after 1.5s, per is (3 - 1.5) / 3 = 0.5.
	/// </summary>
	public void TimeToRegen ()
	{
		float  per = ((3 - (Time.time - timeStamp)) / 3);
		Vector3 scale = timeBar.localScale;
		scale.x = per;
		timeBar.localScale = scale;
		// StartCoroutine runs Die at once up to its first yield, so its CancelInvoke stops this
		// repeat before it can start Die a second time.
		if(!(timeBar.localScale.x > 0))
			StartCoroutine(Die());
	}
	public void Regenerate ()
	{
		// If gems are short, the countdown keeps running, and only the prompt swaps to the
		// not-enough text.
		if(gemCost <= PlayerData.totalGems)
		{
			Director.playingGame = true;
			
			Menus.optionsMenu.Show();
			
			PlayerData.totalGems -= gemCost;
			PlayerData.SetGems();
	
			HUD.hudScript.go.SetActive(true);
			
			CancelInvoke();
			Vector3 playerPos = Player.playerTrans.position;
			// The player is set back 15 on z and placed at height 4 before control returns.
			playerPos.z -= 15;
			Player.playerTrans.position = playerPos;
			playerPos = Player.playerTrans.position;
			playerPos.y = 4;
			Player.playerTrans.position = playerPos;
			
			Camera2D.@lock = true;
			
			Player.dead = false;
			
			Director.playerScript.playerModel.gameObject.SetActive(true);
			Director.playerScript.shiftNum = 2;
			
			
			Director.playerScript.playerShad.gameObject.SetActive(true);
			// Speed is capped at half of topSpeed, so the revived player does not resume at full
			// pace.
			if(Player.defSpeedX >= (Player.topSpeed / 2 ))
				Player.defSpeedX = Player.topSpeed / 2;
			
			
			Player.invinc = true;
			Director.playerScript.enabled = true;
	
			Audio.m_game.Play();
			
			Director.playerScript.Regened();
			
			//reset fireball position
			Vector3 fireBallPos = Director.fireBallScript.tf.position;
			// The fireball is placed 100 units behind the player's new z.
			fireBallPos.z = Player.playerTrans.position.z - 100;
			Director.fireBallScript.tf.position = fireBallPos;
			
			enabled = false;
			Hide();
			
		}
		else
		{
			txt_notEnough.SetActive(true);
			space.SetActive(false);
		}

	}
	public IEnumerator Die ()
	{
		//stop tweening
		iTween.Stop();
		
		PlayerData.SetCoins();
		PlayerData.SetGems();
		CancelInvoke();
		// Disabled for the fade, so neither Space nor a button can revive once the run has ended.
		enabled = false;
		menuCamera.enabled = false;
		StartCoroutine(CameraFade.FadeToBlack());
		yield return new WaitForSeconds(CameraFade.fadeTime);
		Menus.gameOver.Show();
		Menus.gameOver.Open();
		Hide();
		// The "loading" scene is added only when the "adsremoved" pref is not 1.
		if(PlayerPrefs.GetInt("adsremoved") != 1)
		{
			Application.LoadLevelAdditive("loading");
		}
	}
}
