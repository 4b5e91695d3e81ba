/*
 * Shows the shield under Player/Ship and grows it from zero to its original scale in 0.15 seconds,
 * then pulses it. After pupTimeArray[pupShield] seconds, StartPowerDown begins a shrink to zero,
 * and PowerDown hides the shield once its scale reaches zero. The isPoweringDown flag stops the
 * timer from starting the shrink again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PowerShield : PUP {

	private GameObject player;
	private GameObject shield;
	private SpriteSheetEcho ani;
	private float lerp;
	
	private Transform tf;
	private Vector3 origScale;
	
	private bool pUp;
	private bool pDown;
	
	private float gTime;
	private float scaleInTime = .15f;
	
	void Awake(){
		player = GameObject.Find("Player");
		shield = player.transform.Find("Ship").Find("PlayerShield").gameObject;
		shield.SetActive(false);
		tf = shield.transform;
		origScale = tf.localScale;
		ani = shield.GetComponent<SpriteSheetEcho>();
		enabled = false;
	}
	
	
	
	public override IEnumerator PowerUp () {
		enabled = true;
	
		pDown = false;
		isPoweringDown = false;
	
		// Starting at zero scale is what lets the grow-in lerp run from nothing.
		tf.localScale = Vector3.zero;
		
		Audio.shield.Play();
		
		PowerUps.shieldOn = true;
		shield.SetActive(true);
		
		
		pUp = true;
		lerp = 0;
		gTime = Time.time;
		
		pTimer = 0;
		yield break;
	}


	public override void StartPowerDown () {
		StartCoroutine(PoweringDown());
	}




	/// <summary>
	/// Sets the flags at once and restarts gTime, so the shrink lerp times itself from this moment.
	/// </summary>
	public IEnumerator PoweringDown () {
		isPoweringDown = true;
		pDown = true;
		gTime = Time.time;
		yield break;
	}



	
	
	public override void PowerDown () {
		enabled = false;
	
		Audio.shield.Stop();
		
		PowerUps.shieldOn = false;
		shield.SetActive(false);
		
		
		pDown = false;
		pUp = false;
		
		
		enabled = false;
	}

	void Update () {
		pTimer += 1 * Time.deltaTime;
		if(pTimer >= (PlayerData.pupTimeArray[PlayerData.pupShield]) && !isPoweringDown) {
			StartPowerDown();
		}
		
	
		// GROW IN
		if(pUp)
			tf.localScale = Vector3.Lerp(Vector3.zero, origScale, (Time.time - gTime) / scaleInTime);
	
	
		// SHRINK OUT
		else if(pDown)
			tf.localScale = Vector3.Lerp(tf.localScale, Vector3.zero, (Time.time - gTime) / .5f);
	
		// PULSE
		else{
			// PingPong over 0.5 divided by 0.5 gives a value from 0 to 1, so each axis grows by up
			// to 1 unit above its original scale.
			lerp = Mathf.PingPong(Time.time, .5f) / .5f;
			tf.localScale = origScale + new Vector3(lerp, lerp, lerp);
		}
		
		
		
		if(pUp){
			// The lerp's t clamps at 1 after 0.15 seconds, so the x scale reaches origScale.x and
			// the grow-in ends.
			if(tf.localScale.x >= origScale.x) {
				pUp = false;
			}
		}
		
		
		if(isPoweringDown){
			// The shrink lerp reaches t = 1 after 0.5 seconds and gives exactly zero, which meets
			// this check.
			if(tf.localScale.x <= 0) {
				PowerDown();
			}
		}
	}

}
