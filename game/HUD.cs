/*
 * Runs the in-game heads-up display: a stats panel with coin count and score, and a power panel
 * whose power and fuel meters are bars scaled on x from 0 to 1. Awake caches child transforms and
 * the panels' slide-in positions, and ResetHud clears run state and moves both panels 2 units
 * left. StartHud then tweens the panels in and starts a repeating SetStats tick that turns player
 * z travel into distance and score. Coin and pickup callbacks fill the meters, and a full power
 * meter calls SetFull. UsePowerUp drains the meter through UsingPowerUp until PowerDown clears it,
 * and the meters and flags are static so other scripts share them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HUD : MonoBehaviour
{
	Transform player;
	/// <summary>
	/// Static so the static BurnFuel and every instance write the same text meshes and bars.
	/// </summary>
	static TextMesh t_coins;
	static TextMesh t_score;
	
	// Meters
	public static Transform powerBar;
	static Transform fuelBar;
	public static bool noFuel;
	
	// HUD Elements
	public static HUD hudScript;

	
	public static Director dirScript;
	string m;
	public static int distance;
	public int bonusTotal = 0;
	public int distTotal;
	public static float theDist;
	public static float newDist;
	/// <summary>
	/// lastDist is the z already counted into distance, newDist is the latest player z, and theDist
	/// is the gap between them.
	/// </summary>
	public static float lastDist;
	
	// Cave
	public int sectL;
	public int coreL;
	public int coreLoopNum;
	
	// Score
	public static float score;
	int mines;
	
	// HUD
	Transform hud_coin;
	Transform hud;
	Transform hudPower;
	Transform hudStats;
	static Transform pUp;
	public GameObject go;
	Transform butGlow;
	Transform[] hudPups;
	Transform hudPup;
	Spin hudPupSpin;
	/// <summary>
	/// Set only by SetFull and cleared by PowerDown, SetEmpty and ResetHud; it stops SetFull from
	/// replaying its tween and sound.
	/// </summary>
	public static bool full = false;
	float lerp;
	float glowDur;
	float butGlowScale;
	/// <summary>
	/// Ready is the glow's resting scale when power is full; during a power-up the glow ping-pongs
	/// between the max and min scales.
	/// </summary>
	Vector3 gReadyScale = new Vector3(2.48f, 2.48f);
	Vector3 gMinScale = new Vector3(2.0f, 2.0f);
	Vector3 gMaxScale = new Vector3(3.0f, 3.0f);
	
	// Intro Tween
	
	Vector3 distStart;
	Vector3 distEnd;
	Vector3 powerStart;
	Vector3 powerEnd;
	Vector3 statsStart;
	Vector3 statsEnd;
	float durPower;
	AniMove powerAni;
	AniMove statsAni;
	
	// Damage Screen
	float tweenDist;
	float tweenPower;
	Vector3 newPosDist;
	Vector3 newPosPower;
	float timeStamp;
	float dStamp;
	Color dColor;
	float tweenDamage;
	/// <summary>
	/// While true the power bar shows the power-up time left, so GotCoin does not add to it.
	/// </summary>
	public static bool pupOn;
	public static Renderer damageRend;
	
	
	
	
	float pupStartTime;
	
	public virtual void Awake()
	{	
		go = gameObject;
		dColor = new Color(1,1,1,0);
		// Stores this component in the static hudScript.
		hudScript = (HUD)gameObject.GetComponent(typeof(HUD));
		dirScript = (Director)Director.dir.GetComponent(typeof(Director));
		glowDur = 1;
		player = GameObject.Find("Player").transform;
		hud = this.transform;
		hudPower = hud.Find("PowerBar");
		hudStats = hud.Find("StatsBar");
		statsAni = (AniMove)hudStats.GetComponent(typeof(AniMove));
		powerAni = (AniMove)hudPower.GetComponent(typeof(AniMove));
		t_coins = (TextMesh)hudStats.Find("TextCoins").GetComponent(typeof(TextMesh));
		t_score = (TextMesh)hudStats.Find("TextScore").GetComponent(typeof(TextMesh));
		
		
		
		// Power & Fuel Meters
		powerBar = hudPower.Find("Meters").Find("BarPower").Find("Bar");
		// Both meters start empty; the bar's x scale is the meter's fill from 0 to 1.
		powerBar.localScale = new Vector3(0, powerBar.localScale.y, powerBar.localScale.z);
		fuelBar = hudPower.Find("Meters").Find("BarFuel").Find("Bar");
		fuelBar.localScale = new Vector3(0, fuelBar.localScale.y, fuelBar.localScale.z);
		
		// Stats Reference
		hud_coin = hudStats.Find("Hud_Coin");
		
		// Power Ups
		hudPups = new Transform[5];
		// Slot 0 is left unset: GetHudPup's loop starts at 1, and PlayerData.curPup indexes this
		// array directly.
		hudPups[1] = GameObject.Find("HUD_PUP_Fuel").transform;
		hudPups[2] = GameObject.Find("HUD_PUP_Magnet").transform;
		hudPups[3] = GameObject.Find("HUD_PUP_Shield").transform;
		hudPups[4] = GameObject.Find("HUD_PUP_Boost").transform;
		
		// Power Up UI
		pUp = hudPower.Find("PowerUp");
		butGlow = hudPower.Find("PowerButGlow");
		
		// Focus the HUD
		noFuel = true;
		((GUI_3D)hudPower.GetComponent(typeof(GUI_3D))).SetPos();
		((GUI_3D)hudStats.GetComponent(typeof(GUI_3D))).SetPos();
		
		// Locations
		powerEnd = hudPower.localPosition;
		// Read after GUI_3D.SetPos has placed the panels, so the end positions are the placed ones
		// and the starts sit 2 units left on x.
		powerStart = (hudPower.localPosition + new Vector3(-2,0,0));
		statsEnd = hudStats.localPosition;
		statsStart = (hudStats.localPosition + new Vector3(-2,0,0));
		
		durPower = 1f;
		
		
	}
	
	public virtual void Start()
	{
		ResetHud();
	}
		
	public virtual void ResetHud()
	{
		t_coins.text = "0";
		
		// Stops the SetStats and UsingPowerUp repeats left over from a previous run.
		CancelInvoke();
		noFuel = true;
		distance = 0;
		theDist = 0;
		if(PlayerData.playTut) {
			// In the tutorial, distance counts from z = -(sectLength + coreSectLength) instead of
			// 0; with lengths 100 and 50, a player at z -150 has covered 0.
			lastDist = -Caves.sectLength - Caves.coreSectLength;
			newDist = -Caves.sectLength - Caves.coreSectLength;
		}		
		else {
			lastDist = 0;
			newDist = 0;
		}
		bonusTotal = 0;
		sectL = (int)Caves.sectLength;
		coreL = 0;
		coreLoopNum = 0;
		fuelBar.localScale = new Vector3(0, fuelBar.localScale.y, fuelBar.localScale.z);
		
		powerBar.localScale = new Vector3(0, powerBar.localScale.y, powerBar.localScale.z);
		full = false;
		pupOn = false;
		
		GetHudPup();
		
		// Reset Locations
		hudPower.localPosition = powerStart;
		hudStats.localPosition = statsStart;
		
		powerAni.startPos = powerStart;
		powerAni.endPos = powerEnd;
		powerAni.aniTime = durPower;
	}
	
	public virtual void GetHudPup()
	{
		// Hides all four icons and shows only the current power-up's; its spin stays off until
		// SetFull enables it.
		butGlow.renderer.enabled = false;
		butGlow.localScale = Vector3.one;
		
		// Turn Everything Off
		for(int i = 1; i < hudPups.Length; i++) hudPups[i].gameObject.SetActive(false);
		
		// Turn the Right Power Up On
		hudPup = hudPups[PlayerData.curPup];			
		hudPup.gameObject.SetActive(true);
		hudPupSpin = (Spin)hudPup.gameObject.GetComponent(typeof(Spin));
		hudPupSpin.enabled = false;
	}
	
	public virtual void StartHud()
	{
		Audio.m_game.Play();
		// StartHud records the start time, slides the panels in and begins the stats tick.
		timeStamp = Time.time;
		StartCoroutine(AniIn());
		StartStats();
				
	}
	
	public virtual void StartStats()
	{
		// SetStats first runs after 0.01 s, then every 0.1 s until a CancelInvoke.
		InvokeRepeating("SetStats", 0.01f, 0.1f);
	}
	
	public virtual IEnumerator AniIn()
	{
		statsAni.startPos = statsStart;
		statsAni.endPos = statsEnd;
		statsAni.aniTime = durPower;
		statsAni.AniPlay();
		
		powerAni.startPos = powerStart;
		powerAni.endPos = powerEnd;
		powerAni.aniTime = durPower;
		powerAni.AniPlay();
		
		// The options menu is shown only after the panels have finished their durPower slide.
		yield return new WaitForSeconds(durPower);
		Menus.optionsMenu.Show();
	}
	
	public virtual void SetStats()
	{
		// Spins the coin icon 22 degrees per tick, about 220 degrees a second at the 0.1 s
		// interval.
		hud_coin.localEulerAngles = new Vector3(hud_coin.localEulerAngles.x, hud_coin.localEulerAngles.y + 22, hud_coin.localEulerAngles.z);
		
		newDist = Player.playerTrans.position.z;
		theDist = newDist - lastDist;
		// The cast counts whole units only; lastDist advances by the same whole units, so the
		// fraction is kept for the next tick. For example, 10 + 0.9 stays 10 and the 0.9 carries.
		lastDist += (int)(distance + theDist) - distance;
		distance = (int)(distance + theDist);
		// For example, a distance of 254 gives 254 / 2.535 ≈ 100.2, rounded to 100.
		distTotal = (int)Mathf.Round(distance/2.535f);
        // With distance 100, 5 coins, no mines, multiplier 2 and bonus 10: round(100 + 50) * 2 +
        // 10 = 310.
        score = (Mathf.Round(distance + (Coins.coins * 10) + (mines * 30)) * PlayerData.multiplier) + bonusTotal;
		t_score.text = score + "";
	}
	
	public virtual void AddBonus(int _num)
	{
		bonusTotal += _num;
	}
	
	public static void BurnFuel(float _weaponAmt)
	{
		// Scales the drain by Time.deltaTime, so it is meant to be called once per frame while
		// fuel is used; the bar clamps at 0 and sets noFuel.
		fuelBar.localScale = new Vector3(fuelBar.localScale.x - ((PlayerData.burnAmt * _weaponAmt) * Time.deltaTime), fuelBar.localScale.y, fuelBar.localScale.z);
		if(fuelBar.localScale.x <= 0) {
			fuelBar.localScale = new Vector3(0, fuelBar.localScale.y, fuelBar.localScale.z);
			noFuel = true;
		}
		
	}
	
	public virtual void GotCoin()
	{
		noFuel = false;
		
		// Coins fill the power bar only when no power-up is running; reaching 1 clamps the bar and
		// calls SetFull.
		if(!pupOn) {
			powerBar.localScale = new Vector3(powerBar.localScale.x + PlayerData.powerAmt * 0.0001f, powerBar.localScale.y, powerBar.localScale.z);
			if(powerBar.localScale.x >= 1) {
				powerBar.localScale = new Vector3(1, powerBar.localScale.y, powerBar.localScale.z);
				SetFull();
			}
		}

		// With fuelAmt 50, each coin adds 0.005, so 200 coins fill an empty bar; the bar clamps at
		// 1.
		fuelBar.localScale = new Vector3(fuelBar.localScale.x + PlayerData.fuelAmt * 0.0001f, fuelBar.localScale.y, fuelBar.localScale.z);			
		if(fuelBar.localScale.x >= 1) {
			fuelBar.localScale = new Vector3(1, fuelBar.localScale.y, fuelBar.localScale.z);
		}
		Coins.coins++;
		t_coins.text = Coins.coins + "";
		Audio.gotCoin.Play();
	}
	
	public virtual void UsePowerUp()
	{	
		// The fuel power-up (1) has no timed phase and goes straight to PowerDown; the others
		// start the pulsing glow and drain the meter every 0.05 s.
		if(PlayerData.curPup != 1)
		{
			pupOn = true;
			
			butGlow.localScale = gMaxScale;
			
			Hashtable ht = new Hashtable();
			ht.Add("time", 0.4f);
			ht.Add("scale", gMinScale);
			ht.Add("easeType", "easeInSine");
			ht.Add("loopType", "pingPong");
			iTween.ScaleTo(butGlow.gameObject, ht);
			pupStartTime = Time.time;
			InvokeRepeating("UsingPowerUp", 0.001f, 0.05f);
		}
		else PowerDown();
		
	}
	
	public virtual void UsingPowerUp()
	{
		// Update the Meter
		if(PlayerData.curPup == 4) {
			// The boost power-up (4) drains in half its time; with a time of 10, after 2 s the bar
			// is (5 - 2) / 5 = 0.6, while the others show (10 - 2) / 10 = 0.8.
			float boost = (((PlayerData.GetCurPupTime()/2) - (Time.time - pupStartTime)) / (PlayerData.GetCurPupTime()/2)) ;
			powerBar.localScale = new Vector3(boost, powerBar.localScale.y, powerBar.localScale.z);
		}
		else {
			powerBar.localScale = new Vector3((PlayerData.GetCurPupTime() - (Time.time - pupStartTime)) / PlayerData.GetCurPupTime(), powerBar.localScale.y, powerBar.localScale.z);
		}
		
		// Once the bar reaches 0 or less, PowerDown stops this repeat and clears the bar.
		if(powerBar.localScale.x <= 0) PowerDown();
	}
	
	public virtual void PowerDown()
	{
		// Stops the glow tween, cancels the drain repeat and resets the icon's spin angle.
		// Clearing pupOn and full lets coins fill the bar again.
		iTween.Stop(butGlow.gameObject);
		powerBar.localScale = new Vector3(0, powerBar.localScale.y, powerBar.localScale.z);
		butGlow.renderer.enabled = false;
		CancelInvoke("UsingPowerUp");
		hudPupSpin.enabled = false;
		hudPup.localEulerAngles = new Vector3(hudPup.localEulerAngles.x, 0, hudPup.localEulerAngles.z);
		pupOn = false;
		full = false;
	}
	
	public virtual void GotFill()
	{
		// A fill pickup adds 0.3 to the power bar and 30 coins without checking pupOn, then clamps
		// at 1 and calls SetFull.
		powerBar.localScale = new Vector3(powerBar.localScale.x + 0.3f, powerBar.localScale.y, powerBar.localScale.z);
		Coins.coins += 30;
		t_coins.text = Coins.coins + "";
		if(powerBar.localScale.x >= 1) {
			powerBar.localScale = new Vector3(1, powerBar.localScale.y, powerBar.localScale.z);
			SetFull();
		}

	}
	
	public virtual void GotFuel()
	{
		noFuel = false;
		// Adds the fuel power-up's pupTimeArray entry divided by 30 and clamps at 1.
		fuelBar.localScale = new Vector3(fuelBar.localScale.x + PlayerData.pupTimeArray[PlayerData.pupFuel]/30, fuelBar.localScale.y, fuelBar.localScale.z);
		if(fuelBar.localScale.x >= 1) fuelBar.localScale = new Vector3(1, fuelBar.localScale.y, fuelBar.localScale.z);
	}

	public virtual void SetEmpty()
	{
		powerBar.localScale = new Vector3(0, powerBar.localScale.y, powerBar.localScale.z);
		full = false;
		
		hudPupSpin.enabled = false;
		hudPup.localEulerAngles = new Vector3(hudPup.localEulerAngles.x, 0, hudPup.localEulerAngles.z);
		
		butGlow.renderer.enabled = false;
	}
	
	public virtual void SetFull()
	{
		if(!full) {
			full = true;
			
			Hashtable ht = new Hashtable();
			// The glow starts at 3 times its ready scale and springs back with easeOutBack while
			// also rotating in from z -270.
			butGlow.localScale = (gReadyScale * 3);
			ht.Add("time", 0.4f);
			ht.Add("scale", gReadyScale);
			ht.Add("easeType", "easeOutBack");
			iTween.ScaleTo(butGlow.gameObject, ht);
			Hashtable ht2 = new Hashtable();
			ht2.Add("time", 0.4f);
			ht2.Add("z", -270);
			ht2.Add("islocal", true);
			ht2.Add("easeType", "easeOutSine");
			iTween.RotateFrom(butGlow.gameObject, ht2);
			hudPupSpin.enabled = true;
			butGlow.renderer.enabled = true;
			Audio.fullPower.Play();
		}
	}
}
