/*
 * A one-shot power-up that tells the HUD about fuel, plays the ammo sound and disables itself at
 * once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PowerFuel : PUP {
	
	
	void Awake(){
		enabled = false;
	}
	
	
	public override IEnumerator PowerUp () {
		Director.hudScript.GotFuel();
		
		Audio.getAmmo.Play();
		
		PowerDown();
		yield break;
	}

	public override void PowerDown () {
		enabled = false;
	}

}
