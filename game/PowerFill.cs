/*
 * A one-shot power-up that tells the HUD to refill; it never enables itself, and PowerDown does
 * nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PowerFill : PUP {
	
	
	void Awake(){
		enabled = false;
	}
	
	
	public override IEnumerator PowerUp () {
	
	
		Director.hudScript.GotFill();
	
		enabled = false;
		yield break;
	}
	
	
	public override void PowerDown (){
	
	}

}
