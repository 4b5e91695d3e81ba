/*
 * Holds the power-up registry. Awake gathers the five PUP components from this object in the same
 * order as the pickup's child models. Static flags report which effects are active. ResetPowerUps
 * needs the static powerUps array to be assigned first. PowerDownAll asks every effect to wind
 * down, while StopAll ends them at once.
 */
using UnityEngine;


[System.Serializable]
public class PowerUps : MonoBehaviour {

	private GameObject player;
	[System.NonSerialized]
	public static PUP[] pupScript;
	
	[System.NonSerialized]
	public static bool[] pupVar;
	
	
	[System.NonSerialized]
	public static bool fillOn;
	[System.NonSerialized]
	public static bool magnetOn;
	[System.NonSerialized]
	public static bool boostOn;
	[System.NonSerialized]
	public static bool shieldOn;
	
	[System.NonSerialized]
	public static bool fuelOn;
	
	
	[System.NonSerialized]
	public static PowerUp[] powerUps;
	
	void Awake(){
		player = GameObject.Find("Player");
		
		// Index order must match the child order in PowerUp.Awake, because Collect indexes this
		// array with pupNum.
		pupScript = new PUP[5];
		pupScript[0] = GetComponent<PowerFill>();
		pupScript[1] = GetComponent<PowerFuel>();
		pupScript[2] = GetComponent<PowerMagnet>();
		pupScript[3] = GetComponent<PowerShield>();
		pupScript[4] = GetComponent<PowerBoost>();
		
		
		
		pupVar = new bool[5];
		pupVar[0] = false;
		pupVar[1] = false;
		pupVar[2] = false;
		pupVar[3] = false;
		pupVar[4] = false;
	}
	
	
	void Start(){
		
	}
	
	public static void SetVars(){
		
	}
	
	
	public static void TurnOffAll(){
	}


	public static void ResetPowerUps(){
		for(int i = 0; i < powerUps.Length; i++){
			// Unity's object-to-bool check is false for null or destroyed entries, so those
			// entries are skipped.
			if(powerUps[i])
				powerUps[i].ResetPowerUp();
		}
	}

	public static void PowerDownAll(){
		// Each script decides how to wind down; for example, the shield shrinks first, while the
		// magnet stops at once.
		for(int i = 0; i < pupScript.Length; i++)
			pupScript[i].StartPowerDown();
	}
	
	
	
	public static void StopAll(){
		for(int i = 0; i < pupScript.Length; i++){
			// Calls PowerDown directly and skips any wind-down animation.
			pupScript[i].PowerDown();
		}
	}
}
