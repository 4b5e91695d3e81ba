/*
 * A collectible pickup placed in the level. Awake shows one of five child models (a random one
 * when type is -1), sets its height from pupPosY and keeps it active on a coin flip unless
 * alwaysActive is set. Update spins it and collects it when the player is close enough. Collect
 * starts the PUP script at the same index in PowerUps.pupScript. ResetPowerUp repeats the choice
 * and re-enables it.
 */
using UnityEngine;



[System.Serializable]
public class PowerUp : MonoBehaviour {

	/// <summary>
	/// -1 picks a random power-up; 0 to 4 select a child in the order used in Awake.
	/// </summary>
	public int type = -1;
	private bool collected;
	private Transform trans;
	private Transform player;
	private Vector3 dist;
	private float sqr;
	/// <summary>
	/// Compared with the squared distance, so the pickup radius is about 1.58 units.
	/// </summary>
	private float collectDist = 2.5f;

	private Transform[] powerUps;
	private int pupNum;
	private GameObject pUp;
	
	[System.NonSerialized]
	public static float top = 6.5f;
	[System.NonSerialized]
	public static float mid = 4;
	[System.NonSerialized]
	public static float bot = 1.5f;
	
	
	public pupY pupPosY;
	private int randNum;
	
	public bool alwaysActive;
	public GameObject pLight;
	
	void Awake(){
		trans = transform;
		
		// set local x to 0
		Vector3 pos = trans.localPosition;
		// Only x is zeroed; y may be set later by PlaceY.
		pos.x = 0;
		trans.localPosition = pos;
	
	
		player = GameObject.Find("Player").transform;
		
		pLight = trans.Find("PowerUpLight").gameObject;
		
		// This order matches PowerUps.pupScript (fill, fuel, magnet, shield, boost), so pupNum
		// selects the same kind in both.
		powerUps = new Transform[5];
		powerUps[0] = trans.Find("pup_fill");
		powerUps[1] = trans.Find("pup_fuel");
		powerUps[2] = trans.Find("pup_magnet");
		powerUps[3] = trans.Find("pup_shield");
		powerUps[4] = trans.Find("pup_boost");
		
		foreach(Transform go in powerUps)
			go.gameObject.SetActive(false);
		
		// randon power up spawn
		if(type == -1)
			pupNum = Random.Range(0, powerUps.Length);
		else
			pupNum = type;
		
		powerUps[pupNum].gameObject.SetActive(true);
		pUp = powerUps[pupNum].gameObject;
		
		// Update stays off after Awake until ResetPowerUp enables it.
		enabled = false;
		
		PlaceY();
		
		// The integer Random.Range excludes its maximum, so this gives 0 or 1, a 50% chance.
		randNum = Random.Range(0, 2);
		if(randNum == 0 || alwaysActive)
			gameObject.SetActive(true);
		else
			gameObject.SetActive(false);
	
	}
	
	public void PlaceY(){
		
		// "random" leaves the placed y as it is.
		if(pupPosY == pupY.random)
			return;
		
		else if(pupPosY == pupY.top){
			Vector3 pos = trans.localPosition;
			pos.y = top;
			trans.localPosition = pos;
		}

		else if(pupPosY == pupY.center){
			Vector3 pos2 = trans.localPosition;
			pos2.y = mid;
			trans.localPosition = pos2;
		}
		
		else if(pupPosY == pupY.bottom){
			Vector3 pos3 = trans.localPosition;
			pos3.y = bot;
			trans.localPosition = pos3;
		}
	
	}
	
	
	void Update () {
		// Spins at 300 degrees per second.
		trans.Rotate(Vector3.up * Time.deltaTime * 300);
		dist = player.position - trans.position;
		// For example, an offset of (1, 1, 0) gives 2, which is within 2.5, so the pickup is
		// collected.
		sqr = dist.sqrMagnitude;
		
		// collected
		if(sqr <= collectDist)
			Collect();
	}
	
	
	public void ResetPowerUp(){
		foreach(Transform go in powerUps)
			go.gameObject.SetActive(false);
		
		// randon power up spawn
		if(type == -1)
			pupNum = Random.Range(0, powerUps.Length);
		else
			pupNum = type;
		
		powerUps[pupNum].gameObject.SetActive(true);
		pUp = powerUps[pupNum].gameObject;
		
		PlaceY();
		
		randNum = Random.Range(0, 2);
		if(randNum == 0 || alwaysActive){
			enabled = true;
			gameObject.SetActive(true);
		}
		else{
			gameObject.SetActive(false);
			enabled = false;
		}
			
		// Clears the guard so that Collect can fire again after a reset.
		collected = false;
		trans.renderer.enabled = true;
		pUp.SetActive(true);
	}
	
	
	public void Collect(){
	
		//lock down
		if(!collected){
		
		
			pLight.SetActive(false);
			
			Audio.gem.Play();
			
			// Sets the shared CameraFade colours and timing before starting its fade.
			CameraFade.vinZero = new Color(.25f, 1.57f, 2.46f, 0);
			CameraFade.vinOne = new Color(.25f, 1.57f, 2.46f, .75f);
			CameraFade.fadeTime = .35f;
			StartCoroutine(CameraFade.FadeFromVin());
			
			// Runs the matching PUP script's PowerUp as a coroutine on this pickup.
			StartCoroutine(PowerUps.pupScript[pupNum].PowerUp());
			
			collected = true;
			trans.renderer.enabled = false;
			pUp.SetActive(false);
			
			enabled = false;
		}
	}
	
}
