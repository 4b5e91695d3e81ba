/*
 * Shows the magnet object and animation under the Player and sets PowerUps.magnetOn for the full
 * pupTimeArray[pupMagnet] duration. PowerDown then reverses every step.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PowerMagnet : PUP {
	
	private GameObject player;
	private GameObject mag;
	private SpriteSheetEcho ani;
	
	
	void Awake(){
		player = GameObject.Find("Player");
		mag = player.transform.Find("Pup_Magnet").gameObject;
		mag.SetActive(false);
		ani = mag.transform.Find("Ani").GetComponent<SpriteSheetEcho>();
			
		enabled = false;
	}
	
	
	
	public override IEnumerator PowerUp () {
		enabled = true;
		
		pTimer = 0;
		ani.enabled = true;
		ani.StartAni();
		
		Audio.mag.Play();
		
		PowerUps.magnetOn = true;
		mag.SetActive(true);
		yield break;
	}
	
	

	void Update () {
		pTimer += 1 * Time.deltaTime;
		// Uses the full table time, so level 0 lasts 7 seconds.
		if(pTimer >= (PlayerData.pupTimeArray[PlayerData.pupMagnet])) {
			PowerDown();
		}
	}	
	
	/// <summary>
	/// The magnet has no fade-out, so a requested power-down ends it at once.
	/// </summary>
	public override void StartPowerDown () {
		PowerDown();
	}



	
	
	public override void PowerDown () {
		Audio.mag.Stop();
		
		PowerUps.magnetOn = false;
		mag.SetActive(false);
		ani.StopAni();
		ani.enabled = false;
		enabled = false;
	}

}
