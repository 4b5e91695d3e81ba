/*
 * Keeps the player's saved progress in static fields and loads it from PlayerPrefs. StartUp first
 * builds six-level lookup tables from the base amounts. It then reads coins, gems, owned items,
 * upgrade levels and the current selections. The stored upgrade levels are used as indexes into
 * those tables, so the tables must exist before GetUpgrades or GetCurPupTime runs; StartUp keeps
 * that order itself. The power-up scripts read pupTimeArray with their own stored level. Each Set
 * method writes its key and calls PlayerPrefs.Save straight away.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData : MonoBehaviour {

	/// <summary>
	/// Saved coin total, loaded by GetCoins; SetCoins adds the current run's Coins.coins to it
	/// before saving.
	/// </summary>
	[System.NonSerialized]
	public static int totalCoins;

	/// <summary>
	/// Saved gem total; SetGems writes it as it stands and does not add Coins.gems itself.
	/// </summary>
	[System.NonSerialized]
	public static int totalGems;

	[System.NonSerialized]
	public static bool playTut = true;
	[System.NonSerialized]
	public static bool createTut = true;
	[System.NonSerialized]
	public static bool sortTutCaves = true;

	/// <summary>
	/// Mirrors the "TutPlayed" key; GetTutPlayed and SetTutPlayed keep the two in step.
	/// </summary>
	[System.NonSerialized]
	public static bool tutPlayed;


	//------------------------------------------------------------
	// MULTIPLIER V---
	[System.NonSerialized]
	public static int multiplier = 1;




	//------------------------------------------------------------
	// WEAPONS V---
	[System.NonSerialized]
	public static int curWeapon;
	
	// power
	[System.NonSerialized]
	public static float[] weaponPower;



	//------------------------------------------------------------
	// POWER UPS V---
	[System.NonSerialized]
	public static int curPup;
	
	// base amounts
	[System.NonSerialized]
	public static float basePUPAmt = 7;
	
	/// <summary>
	/// Base of upAmmoArray; each level adds 10% of this value.
	/// </summary>
	[System.NonSerialized]
	public static float baseFuelAmt = 50;
	
	/// <summary>
	/// Base of upPowerArray; each level adds 10% of this value.
	/// </summary>
	[System.NonSerialized]
	public static float	basePowerAmt = 50;
	
	/// <summary>
	/// Base of upBurnArray; each level subtracts 10%, so higher levels give lower values.
	/// </summary>
	[System.NonSerialized]
	public static float	baseBurnAmt = 0.25f;
	
	/// <summary>
	/// Base of upAccelArray; each level subtracts 5%, and the chosen entry also becomes
	/// Player.topSpeed.
	/// </summary>
	[System.NonSerialized]
	public static float	baseAccelAmt = 85;

	
	/// <summary>
	/// Five slots indexed by curPup; GetCurPupTime fills slots 1 to 4 with power-up levels, and
	/// slot 0 stays 0 from array creation.
	/// </summary>
	[System.NonSerialized]
	public static float[] pupArray;
	
	/// <summary>
	/// Last duration returned by GetCurPupTime.
	/// </summary>
	[System.NonSerialized]
	public static float pupTime;
	
	
	
	/// <summary>
	/// fuelAmt, powerAmt, burnAmt and accelAmt hold the table entries chosen by the stored upgrade
	/// levels in GetUpgrades.
	/// </summary>
	[System.NonSerialized]
	public static float fuelAmt;
	
	[System.NonSerialized]
	public static float powerAmt;
	
	[System.NonSerialized]
	public static float burnAmt;
	
	[System.NonSerialized]
	public static float accelAmt;
	
	/// <summary>
	/// Ownership flags at indexes 1 to 4, where 1 means owned; index 0 is never read from
	/// PlayerPrefs.
	/// </summary>
	[System.NonSerialized]
	public static int[] hasPup;

	[System.NonSerialized]
	public static int[] hasWeapon;
	
	//------------------------------------------------------------
	// power ups
	
	[System.NonSerialized]
	public static int pupFuel;
	
	/// <summary>
	/// Each power-up level here is used as an index into pupTimeArray, so it must stay in 0..5.
	/// </summary>
	[System.NonSerialized]
	public static int pupMagnet;
	
	[System.NonSerialized]
	public static int pupShield;
	
	[System.NonSerialized]
	public static int pupBoost;
	
	
	
	
	//------------------------------------------------------------
	// weapons
	
	[System.NonSerialized]
	public static int weaponSingle;
	
	/// <summary>
	/// Weapon levels read by GetWeapons from keys that contain spaces, such as "Weapon Burst".
	/// </summary>
	[System.NonSerialized]
	public static int weaponBurst;
	
	[System.NonSerialized]
	public static int weaponFull;
	
	[System.NonSerialized]
	public static int weaponLaser;
	

	
	//------------------------------------------------------------
	// upgrades
	[System.NonSerialized]
	public static int upPower;
	
	/// <summary>
	/// Upgrade levels index the six-entry upgrade tables in GetUpgrades; a stored value outside
	/// 0..5 throws IndexOutOfRangeException.
	/// </summary>
	[System.NonSerialized]
	public static int upAmmo;
	
	[System.NonSerialized]
	public static int upBurn;
	
	[System.NonSerialized]
	public static int upAccel;




	//------------------------------------------------------------
	// UPGRADE ARRAYS V---
	[System.NonSerialized]
	public static float[] pupTimeArray;
	
	[System.NonSerialized]
	public static float[] upPowerArray;
	
	[System.NonSerialized]
	public static float[] upAmmoArray;
	
	[System.NonSerialized]
	public static float[] upBurnArray;
	
	[System.NonSerialized]
	public static float[] upAccelArray;

	
	
	
	
	/// <summary>
	/// Builds every table before loading saved values, because GetUpgrades indexes those tables.
	/// </summary>
	public static void StartUp(){

		// WEAPON ---
		// ---------------------------------
		weaponPower = new float[6];
		
		weaponPower[0] = 0;
		weaponPower[1] = 0.25f;
		weaponPower[2] = 0.5f;
		weaponPower[3] = 1;
		weaponPower[4] = 1.5f;
		weaponPower[5] = 2;
		
		
		
		// POWER UP ARRAYS ---
		// ---------------------------------
		pupTimeArray = new float[6];
		
		// With basePUPAmt at 7, the table becomes 7, 8.75, 10.5, 14, 17.5 and 21 seconds.
		pupTimeArray[0] = basePUPAmt;
		pupTimeArray[1] = basePUPAmt + (basePUPAmt * .25f);
		pupTimeArray[2] = basePUPAmt + (basePUPAmt * .5f);
		pupTimeArray[3] = basePUPAmt + (basePUPAmt * 1);
		pupTimeArray[4] = basePUPAmt + (basePUPAmt * 1.5f);
		pupTimeArray[5] = basePUPAmt + (basePUPAmt * 2);
		
		
		// Allocated here and filled on demand by GetCurPupTime.
		pupArray = new float[5];
		
		
		// UPGRADE ARRAYS ---
		// ---------------------------------
		
		upPowerArray = new float[6];
		
		// With a base of 50, the table becomes 50, 55, 60, 65, 70 and 75.
		upPowerArray[0] = basePowerAmt;
		upPowerArray[1] = basePowerAmt + (basePowerAmt * .10f);
		upPowerArray[2] = basePowerAmt + (basePowerAmt * .20f);
		upPowerArray[3] = basePowerAmt + (basePowerAmt * .30f);
		upPowerArray[4] = basePowerAmt + (basePowerAmt * .40f);
		upPowerArray[5] = basePowerAmt + (basePowerAmt * .50f);
		
		
		
		upAmmoArray = new float[6];
		
		// Built from baseFuelAmt, giving 50, 55, 60, 65, 70 and 75.
		upAmmoArray[0] = baseFuelAmt;
		upAmmoArray[1] = baseFuelAmt + (baseFuelAmt * .10f);
		upAmmoArray[2] = baseFuelAmt + (baseFuelAmt * .20f);
		upAmmoArray[3] = baseFuelAmt + (baseFuelAmt * .30f);
		upAmmoArray[4] = baseFuelAmt + (baseFuelAmt * .40f);
		upAmmoArray[5] = baseFuelAmt + (baseFuelAmt * .50f);
		
		
		
		upBurnArray = new float[6];
		
		// Falls with each level: 0.25, 0.225, 0.2, 0.175, 0.15 and 0.125.
		upBurnArray[0] = baseBurnAmt;
		upBurnArray[1] = baseBurnAmt - (baseBurnAmt * .10f);
		upBurnArray[2] = baseBurnAmt - (baseBurnAmt * .20f);
		upBurnArray[3] = baseBurnAmt - (baseBurnAmt * .30f);
		upBurnArray[4] = baseBurnAmt - (baseBurnAmt * .40f);
		upBurnArray[5] = baseBurnAmt - (baseBurnAmt * .50f);
		
		
		
		upAccelArray = new float[6];
		
		// Falls in 5% steps: 85, 80.75, 76.5, 72.25, 68 and 63.75.
		upAccelArray[0] = baseAccelAmt;
		upAccelArray[1] = baseAccelAmt - (baseAccelAmt * .05f);
		upAccelArray[2] = baseAccelAmt - (baseAccelAmt * .10f);
		upAccelArray[3] = baseAccelAmt - (baseAccelAmt * .15f);
		upAccelArray[4] = baseAccelAmt - (baseAccelAmt * .20f);
		upAccelArray[5] = baseAccelAmt - (baseAccelAmt * .25f);


	
		// Both arrays must be allocated before GetHasPup and GetHasWeapon write into them.
		hasPup = new int[5];
		hasWeapon = new int[5];



	
		// USER STATS ---
		// ---------------------------------
		GetTutPlayed();
		GetCoins();
		GetGems();
		GetPowerUps();
		GetWeapons();
		// Must follow the table setup above, since it indexes upPowerArray and the other upgrade
		// tables.
		GetUpgrades();
		GetHasPup();
		GetHasWeapon();
		GetPup();
		GetWeapon();
	}
	
	
	
	
	//------------------------------------------------------------
	// POWER STATS V---
	public static float GetCurPupTime(){

		// Copies each power-up's level into the slot matching its type number, so curPup picks the
		// level of the selected power-up.
		pupArray[1] = pupFuel;
		pupArray[2] = pupMagnet;
		pupArray[3] = pupShield;
		pupArray[4] = pupBoost;

			
		// The level is stored as a float and cast back to an int index; for example, curPup 3 with
		// pupShield 2 gives pupTimeArray[2], which is 10.5.
		pupTime = pupTimeArray[(int)pupArray[curPup]];

		
		return pupTime;
	}
	
	
	public static void GetHasPup(){
		// The first power-up defaults to owned (1) and the rest to not owned (0).
		hasPup[1] = PlayerPrefs.GetInt("HasPup1", 1);
		hasPup[2] = PlayerPrefs.GetInt("HasPup2", 0);
		hasPup[3] = PlayerPrefs.GetInt("HasPup3", 0);
		hasPup[4] = PlayerPrefs.GetInt("HasPup4", 0);
	}
	
	
	public static void SetHasPup(int _pup){
		// The key is built as "HasPup" plus the number, so numbers 1 to 4 match the keys that
		// GetHasPup reads.
		PlayerPrefs.SetInt("HasPup"+_pup, 1);
		PlayerPrefs.Save();
	}
	
	public static void GetHasWeapon(){
		// The first weapon defaults to owned and the others to not owned, as with power-ups.
		hasWeapon[1] = PlayerPrefs.GetInt("HasWeapon1", 1);
		hasWeapon[2] = PlayerPrefs.GetInt("HasWeapon2", 0);
		hasWeapon[3] = PlayerPrefs.GetInt("HasWeapon3", 0);
		hasWeapon[4] = PlayerPrefs.GetInt("HasWeapon4", 0);
	}
	
	
	public static void SetHasWeapon(int _weapon){
		PlayerPrefs.SetInt("HasWeapon"+_weapon, 1);
		PlayerPrefs.Save();
	}
	
	
	public static void GetPup(){
		// Defaults to 1 when no selection has been saved.
		curPup =  PlayerPrefs.GetInt("CurPup", 1);
	}
	
	public static void GetWeapon(){
		curWeapon =  PlayerPrefs.GetInt("CurWeapon", 1);
	}
	
	public static void SetPup(){
		// Saves whatever curPup currently holds, so callers set curPup first.
		PlayerPrefs.SetInt("CurPup", curPup);
		PlayerPrefs.Save();
	}
	
	
	public static void SetWeapon(){
		PlayerPrefs.SetInt("CurWeapon", curWeapon);
		PlayerPrefs.Save();
	}




	public static void GetWeapons(){
		weaponSingle = PlayerPrefs.GetInt("Weapon Single", 0);
		
		weaponBurst = PlayerPrefs.GetInt("Weapon Burst", 0);
		
		weaponFull = PlayerPrefs.GetInt("Weapon Full", 0);
		
		weaponLaser = PlayerPrefs.GetInt("Weapon Laser", 0);
	}
	
	
	
	
	public static void GetPowerUps(){
		pupFuel = PlayerPrefs.GetInt("PUP Fuel", 0);
		
		pupMagnet = PlayerPrefs.GetInt("PUP Magnet", 0);
		
		pupShield = PlayerPrefs.GetInt("PUP Shield", 0);
		
		pupBoost = PlayerPrefs.GetInt("PUP Boost", 0);
	}
	
	
	public static void GetUpgrades(){
		// Reads the four upgrade levels, then uses them to look up the active amounts.
		upPower = PlayerPrefs.GetInt("UP Power", 0);
		
		upAmmo = PlayerPrefs.GetInt("UP Ammo", 0);
		
		upBurn = PlayerPrefs.GetInt("UP Burn", 0);
		
		upAccel = PlayerPrefs.GetInt("UP Accel", 0);


		// set values ---
		powerAmt = upPowerArray[upPower];
		fuelAmt = upAmmoArray[upAmmo];
		burnAmt = upBurnArray[upBurn];
		accelAmt = upAccelArray[upAccel];

		// Top speed takes the same value as accelAmt, for example 85 at level 0.
		Player.topSpeed = upAccelArray[upAccel];
	}
	
	
	
	
	
	//------------------------------------------------------------
	// SAVE USER STATS V---
	public static void SetCoins(){
		// Each call adds Coins.coins again, so calling it twice without Coins.coins changing
		// counts those coins twice.
		totalCoins = totalCoins + Coins.coins;
		PlayerPrefs.SetInt("Coins", totalCoins);
		PlayerPrefs.Save();
	}
	
	
	public static void SetGems(){
		PlayerPrefs.SetInt("Gems", totalGems);
		PlayerPrefs.Save();
		// Clears the run's gem count after the total has been saved.
		Coins.gems = 0;
	}
	
	
	
	
	
	
	
	
	//------------------------------------------------------------
	// GET	USER STATS V---
	public static void GetGems(){
		totalGems = PlayerPrefs.GetInt("Gems", 0);
	}

	
	public static void GetCoins(){
		totalCoins = PlayerPrefs.GetInt("Coins", 0);
	}



	
	
	//------------------------------------------------------------
	// TUTORIAL USER STATS V---
	public static void SetTutPlayed(){
		// Saves the flag first and then updates the static copy, so both agree.
		PlayerPrefs.SetInt("TutPlayed", 1);
		PlayerPrefs.Save();
		tutPlayed = true;
	}
	
	
	public static void GetTutPlayed(){
		// Any stored value other than 0 counts as played.
		if(PlayerPrefs.GetInt("TutPlayed", 0) == 0)
			tutPlayed = false;
		else
			tutPlayed = true;
	}

}
