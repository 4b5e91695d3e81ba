/*
 * Runs the boost power-up. It fades in a vignette, widens the game camera's field of view by warp
 * and eases Time.timeScale down to 0.5. After half of the boost level's duration, it eases
 * everything back and calls PowerDown. Awake caches the two vignette materials and disables the
 * component, so Update only runs between PowerUp and PowerDown. PowerUps.boostOn reports the
 * active state to other code.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PowerBoost : PUP {
	
	private bool pUp;
	private bool pDown;
	private float fov;
	private float ts;
	private float fade;
	private Color fadeColor;
	private Transform vinTF;
	private GameObject vinGO;
	private Material vinMat;
	private Material vinMat2;
	private float fovSpeed;
	private float warp;
	
	private bool playingPDSFX;
	
	void Awake(){
		// Degrees added to the default field of view at full boost.
		warp = 20;
	
		enabled = false;
		fovSpeed = 10;
		vinGO = GameObject.Find("BoostVin");
		vinTF = vinGO.transform;
		vinMat = vinGO.renderer.material;
		vinMat2 = vinTF.Find("BoostVin2").renderer.material;
		// Keeps the tint's colour so that later calls only change its alpha.
		fadeColor = vinMat.GetColor("_TintColor");
		vinGO.SetActive(false);
		
	}
	
	
	public override IEnumerator PowerUp () {
		enabled = true;
		
		Audio.boostUp.Play();
		
		vinGO.SetActive(true);
		fov = Camera2D.defFOV;
		ts = 1;
		fade = 0;
		// Both vignette layers start fully transparent so they can fade in.
		vinMat.SetColor("_TintColor", new Color(fadeColor.r, fadeColor.g, fadeColor.b, fade));
		vinMat2.SetColor("_TintColor", new Color(fadeColor.r, fadeColor.g, fadeColor.b, fade));
		pUp = true;
		pDown = false;
		
		PowerUps.boostOn = true;
		
		pTimer = 0;
		
		// Cleared so the power-down sound plays only once per boost.
		playingPDSFX = false;
		yield break;
	}
	
	
	public override void PowerDown(){
		vinGO.SetActive(false);
		pDown = false;
		
		PowerUps.boostOn = false;
		
		// Restores normal speed; without this the game would stay slowed after the boost.
		Time.timeScale = 1;
		
		enabled = false;
	}
	
	
	void Update () {
	
		
		// Time.deltaTime is scaled by timeScale, so the timer counts slowed game time rather than
		// real time.
		pTimer += 1 * Time.deltaTime;
		// At level 0 this is 7 / 2, so power-down begins after 3.5 seconds of game time.
		if(pTimer >= (PlayerData.pupTimeArray[PlayerData.pupBoost] / 2)) {
			pDown = true;
		}			
		
		
		
		// HANDLE POWER UP
		if(pUp){
			// SmoothStep with t equal to deltaTime times 10 moves part of the way each frame and
			// never lands exactly on the target, which is why the threshold check below snaps the
			// values.
			fov = Mathf.SmoothStep(fov, Camera2D.defFOV + warp, Time.deltaTime * fovSpeed);
			ts = Mathf.SmoothStep(ts, .5f, Time.deltaTime * fovSpeed);
			fade = Mathf.SmoothStep(fade, .75f, Time.deltaTime * fovSpeed);
			
			Time.timeScale = ts;
			GameObject.Find("CameraGame").camera.fieldOfView = fov;
			
			vinMat.SetColor("_TintColor", new Color(fadeColor.r, fadeColor.g, fadeColor.b, fade));
			vinMat2.SetColor("_TintColor", new Color(fadeColor.r, fadeColor.g, fadeColor.b, fade));
			
			// Power-down waits for this: the else-if below runs only after the ramp-up ends, even
			// if pDown was already set.
			if(fov >= (Camera2D.defFOV + (warp - .01f))){
				pUp = false;
				GameObject.Find("CameraGame").camera.fieldOfView = Camera2D.defFOV + warp;
				Time.timeScale = .5f;
			}
		}
		
		
		// HANDLE POWER DOWN
		else if(pDown){
			if(!playingPDSFX){
				playingPDSFX = true;
				Audio.boostDown.Play();
			}
		
			fov = Mathf.SmoothStep(fov, Camera2D.defFOV, Time.deltaTime * fovSpeed);
			ts = Mathf.SmoothStep(ts, 1, Time.deltaTime * fovSpeed);
			fade = Mathf.SmoothStep(fade, 0, Time.deltaTime * fovSpeed);
			
			Time.timeScale = ts;
			GameObject.Find("CameraGame").camera.fieldOfView = fov;
			
			vinMat.SetColor("_TintColor", new Color(fadeColor.r, fadeColor.g, fadeColor.b, fade));
			vinMat2.SetColor("_TintColor", new Color(fadeColor.r, fadeColor.g, fadeColor.b, fade));
			
			// Once within 0.01 of the default, the code snaps the field of view and time scale and
			// shuts the boost off.
			if(fov <= (Camera2D.defFOV + .01f)){
				pDown = false;
				GameObject.Find("CameraGame").camera.fieldOfView = Camera2D.defFOV;
				Time.timeScale = 1;
				PowerDown();
			}
		}
	
	
	
	}	
}
