/*
 * Wormhole sequence. Start collects the CoinString components under Coins1 and Coins2 and disables
 * updates. SetWormhole shows the wormhole, clears the worlds and the coin pool, places the first
 * coin set, moves the player to x -3000, and raises speed and field of view. Update places the
 * second set past z 220 and calls EndWormhole at z 612, which returns the player near the core.
 * Update then eases the field of view back; once it is within 0.01 of the default after leaving,
 * invincibility ends and the wormhole hides itself.
 */
using UnityEngine;

[System.Serializable]
public class Wormhole : MonoBehaviour{
	public GameObject go;
	public bool coinsSwitched;
	public CoinString[] coinStrings1;
	public CoinString[] coinStrings2;
	public float fov;
	
	public void Awake(){
		go = gameObject;
	}
	
	public void Start(){
		GetCoinStrings1();
		GetCoinStrings2();
		// Update stays off until SetWormhole enables it.
		enabled = false;
	}
	
	public void GetCoinStrings1(){
		Component[] cs = GameObject.Find("Coins1").GetComponentsInChildren(typeof(CoinString));
		coinStrings1  = new CoinString[cs.Length];
		for(int i = 0; i < cs.Length; i++){
			coinStrings1[i] = cs[i] as CoinString;
		}
	}
	
	public void GetCoinStrings2(){
		Component[] cs = GameObject.Find("Coins2").GetComponentsInChildren(typeof(CoinString));
		coinStrings2  = new CoinString[cs.Length];
		for(int i = 0; i < cs.Length; i++){
			coinStrings2[i] = cs[i] as CoinString;
		}
	}
	
	public void Show(){go.SetActive(true);}
	public void Hide(){
		Player.endingWormhole = false;
		go.SetActive(false);
		// Disabling the component stops Update until the next SetWormhole.
		enabled = false;
	}
	
	public void SetWormhole(){
		Show();
		SunCam.Hide();
		Worlds.DisableAllWorlds();
		StartCoroutine(CoreCave.CoreChange());
		Audio.boostUp.Play();
		Audio.vortex.Play();
		StartCoroutine(CameraFade.FadeFromWhite());
		GameObject.Find("PoolCoins").SendMessage("ResetPool");
		Player.inWormhole = true;
		PlaceCoins1();
		//faster player
		Camera2D.tf.parent = Player.tf;
		// The camera is parented to the player during the jump so it moves by the same offset,
		// then it is detached again.
		Player.tf.position = new Vector3(-3000,4,20);
		Camera2D.tf.parent = null;
		HUD.lastDist = Player.playerTrans.position.z;
		// The player runs 15 below topSpeed for the whole wormhole, until EndWormhole restores
		// startSpeed.
		Player.speedX = Player.topSpeed-15;
		Player.defSpeedX = Player.topSpeed-15;
		Cameras.camGame.clearFlags = CameraClearFlags.Depth;
		coinsSwitched = false;
		// fov starts at 200, and Update eases it toward Camera2D.defFOV by closing Time.deltaTime
		// × 2 of the gap each frame, which is about 3.3% per frame at 60 fps.
		fov = 200;
        Cameras.camGame.fieldOfView = fov;
        enabled = true;
	}
	
	public void EndWormhole(){
		Audio.vortex.Play();
		Player.endingWormhole = true;
		StartCoroutine(CameraFade.FadeFromWhite());
		Audio.boostDown.Play();
		fov = 120;
		Cameras.camGame.fieldOfView = fov;
		GameObject.Find("PoolCoins").SendMessage("ResetPool");
		Player.inWormhole = false;
		//faster player
		Camera2D.tf.parent = Player.tf;
		Player.tf.position = new Vector3(0,4,Player.inCoreZ - 10);
		// Invincibility stays on until Update finishes easing the field of view back after the
		// wormhole.
		Player.invinc = true;
		Camera2D.tf.parent = null;
		HUD.lastDist = Player.playerTrans.position.z;
		HUD.lastDist = Player.playerTrans.position.z;
		Player.speedX = Player.startSpeed;
		Player.defSpeedX = Player.startSpeed;
	}
	public void SetNextCoins(){}
	public void Update(){
		// coinsSwitched ensures the second coin set is placed only once per wormhole run.
		if(Player.tf.position.z >= 220 && !coinsSwitched && Player.inWormhole){
			coinsSwitched = true;
			PlaceCoins2();
		}
		//for returning to core
		if(Player.tf.position.z >= 612 && Player.inWormhole){
			EndWormhole();
		}
		
		
		//camera animate
		fov = Mathf.Lerp(fov,Camera2D.defFOV,Time.deltaTime * 2);
		Cameras.camGame.fieldOfView = fov;
		
		// The inWormhole check means the easing alone never hides the wormhole while the player is
		// still inside it.
		if(fov <= Camera2D.defFOV + 0.01f && !Player.inWormhole){
			Cameras.camGame.fieldOfView = Camera2D.defFOV;
			Player.invinc = false;
			Hide();
		}
		
	} //end update
	 public void PlaceCoins1(){
	 	for(int i = 0; i < coinStrings1.Length; i++)
      		coinStrings1[i].PlaceCoins();
	 	}
	 	
	 public void PlaceCoins2(){
	 	for(int i = 0; i < coinStrings2.Length; i++)
      		coinStrings2[i].PlaceCoins();
	 	} 
	   public void Main(){}
}
